using UnityEngine;

public class Ball : MonoBehaviour
{
    public int lastPlayer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "plateforme")
        {
            // Each platform bounce multiplies speed by 1.015, so ten bounces give about 1.16 times
            // the starting speed.
            GetComponent<Rigidbody2D>().velocity *= 1.015f;
        }
    }
}
