/*
 * Plays the "S-PASS" state on SPASS's Animator at start and again whenever wall-clock seconds
 * reach nextAnim. getCurTime gives whole Unix seconds and is also read by SPASS.
 */
using UnityEngine;

public class WaitingMenu : MonoBehaviour
{
    public GameObject SPASS;
    public GameObject MainMenu;
    public int animChance;
    public int approx;
    Random rand;
    int nextAnim;

    // Start is called before the first frame update
    void Start()
    {
        rand = new Random();
        LaunchAnim();
    }

    // Update is called once per frame
    void Update()
    {
        if (getCurTime() >= nextAnim)
        {
            LaunchAnim();
        }
    }

    public void LaunchAnim()
    {
        SPASS.GetComponent<Animator>().Play("S-PASS");
        // Integer Random.Range excludes its maximum, so the offset runs from -approx to approx-1
        // seconds.
        nextAnim = animChance + Random.Range(-approx, approx) + getCurTime();
    }

    public static int getCurTime()
    {
        return (int)(System.DateTime.UtcNow - System.DateTime.UnixEpoch).TotalSeconds;
    }
}
