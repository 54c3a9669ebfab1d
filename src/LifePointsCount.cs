/*
 * Each frame, finds the tagged player whose index matches this display and shows that player's
 * life points as lit or unlit images, plus the Points score as text. The panel is scaled to zero,
 * hiding it, whenever no matching player exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LifePointsCount : MonoBehaviour
{
    public int index;
    public List<Image> points;
    public Sprite pointOn;
    public Sprite pointOff;
    public Text text;
    int LifePoints;
    public int Points;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<RectTransform>().localScale = new Vector2(0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // -1 marks "no player found"; if several players match, the last one found wins.
        LifePoints = -1;
        
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Player"))
        {
            if(go.GetComponent<PlayerController>().getIndexPlayer() == index)
            { LifePoints = go.GetComponent<PlayerController>().lifePoints; }
        }
        if(LifePoints == -1)
        { GetComponent<RectTransform>().localScale = new Vector2(0, 0); }
        else
        { GetComponent<RectTransform>().localScale = new Vector2(1, 1); }

        int i = 0;
        foreach(Image image in points)
        {
            // Lights the first LifePoints images: with 2 life points, images 0 and 1 are on and
            // the rest off; with -1, all are off.
            if(LifePoints > i)
            { image.overrideSprite = pointOn; }
            else
            { image.overrideSprite = pointOff; }
            i++;
        }
        text.text = "" + Points;
    }
}
