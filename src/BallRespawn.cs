using UnityEngine;

public class BallRespawn : MonoBehaviour
{
    public GameObject ball;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Fires when anything leaves this trigger and resets the ball to its spawn point, stopped
        // and white.
        ball.transform.localPosition = new Vector3(-0.121f, 0.452f, 0);
        ball.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        ball.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
        ball.GetComponent<Animator>().Play("BallAppear");
    }
}
