using UnityEngine;

/// <summary>
/// Turns the object around z at rotation degrees per second, independent of frame rate.
/// </summary>
public class RotateBackground : MonoBehaviour
{
    public float rotation = 10;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, rotation * Time.deltaTime);
        

    }
}
