/*
 * Scrolls an oversized background image upward across a 1920x1080 canvas once, then shows the
 * waiting menu. Start scales and places the image and picks a target; Update moves it each frame
 * until it arrives, after which animation stops and WaitingMenu is activated.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    private bool _isAnimating = true;
    private Vector3 Size = new Vector3(1024.0f, 2048.0f, 1.0f);
    private Vector3 CanvasSize = new Vector3(1920.0f, 1080.0f, 1.0f);
    private float distance;
    private Vector3 target;
    public float time;
    private float step;
    public GameObject WaitingMenu;
    private float Scale;
    // Start is called before the first frame update
    void Start()
    {
        // Fits the 1024-wide image to the canvas width: 1920 / 1024 = 1.875.
        Scale = CanvasSize.x / Size.x;
        transform.localScale = new Vector3(Scale, Scale, 1f);

        // x = 960 - 1024 * 1.875 / 2 = 0; y = -2048 * 1.875 / 2 + 540 = -1380.
        transform.localPosition = new Vector3(CanvasSize.x /2 - Size.x * Scale / 2, - Size.y * Scale / 2 + CanvasSize.y / 2, -1f);

        // 1380 * 2 - 100 = 2660, so the target y is -1380 + 2660 = 1280.
        distance = Mathf.Abs(transform.localPosition.y) * 2 - 100;
        target = new Vector3(transform.localPosition.x, transform.localPosition.y + distance, -1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (_isAnimating)
        {
            animateBackground();
        }
    } 

    private void animateBackground()
    {
        // Constant speed, so the whole scroll takes about `time` seconds.
        step = (distance / time) * Time.deltaTime;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, step);

        // MoveTowards never overshoots, so the exact equality is reached on the final step.
        if (transform.localPosition == target)
        {
            _isAnimating = false;
            WaitingMenu.SetActive(true);
        }
    }
}
