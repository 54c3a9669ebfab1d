/*
 * Grows its object's scale toward scaleTarget, then after a short wall-clock delay shows Info and
 * blinks it on and off every TimeBlink seconds. Update runs these phases in order, gated by
 * isLogoAppeared and isInfoAppeared, and takes its seconds from WaitingMenu.getCurTime.
 * Separately, the SpaceX action shows MainMenu and Cursor and hides WaitingMenuObj.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class SPASS : MonoBehaviour
{
    public int timeToAppear;
    public float scaleTarget;
    private bool isLogoAppeared = false;
    private bool isInfoAppeared = false;
    private bool isInfoText = true;
    private int timeToDisplayInfo;

    public float TimeBlink;
    private float lastBlink;

    public GameObject Info;
    public GameObject MainMenu;
    public GameObject WaitingMenuObj;

    public GameObject Cursor;

    private MenuController controls;
    void Awake()
    {
        controls = new MenuController();

        controls.Choose.SpaceX.performed += ctx => SpaceX();
    }

    void OnEnable()
    {
        controls.Choose.Enable();
    }

    void OnDisable()
    {
        controls.Choose.Disable();
    }

    private void SpaceX()
    {
        MainMenu.SetActive(true);
        Cursor.SetActive(true);
        WaitingMenuObj.SetActive(false);
    }

    void Start()
    {
        Info.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(!isLogoAppeared)
        {
            // The rate is scaleTarget*1000/timeToAppear per second, so growing from zero takes
            // timeToAppear milliseconds: a target of 2 with 500 gives 4 units a second, done in
            // 0.5 s.
            float step = scaleTarget * 1000 / timeToAppear * Time.deltaTime;

            transform.localScale = Vector3.MoveTowards(transform.localScale, new Vector3(scaleTarget, scaleTarget, scaleTarget), step);
            if(transform.localScale == new Vector3(scaleTarget, scaleTarget, scaleTarget))
            {
                // getCurTime counts whole seconds, so Info appears two to three real seconds after
                // the logo finishes.
                timeToDisplayInfo = WaitingMenu.getCurTime() + 3;
                isLogoAppeared = true;
            }
        }
        else
        {
            if(!isInfoAppeared && WaitingMenu.getCurTime() >= timeToDisplayInfo)
            {
                Info.SetActive(true);
                isInfoAppeared = true;
            }
            else if(isInfoAppeared)
            {
                lastBlink += Time.deltaTime;
                if(lastBlink >= TimeBlink)
                {
                    // Resetting to zero drops any overshoot, so each blink lasts slightly more
                    // than TimeBlink.
                    lastBlink = 0;
                    isInfoText = !isInfoText;
                    Info.SetActive(isInfoText);
                }
            }
        }
    }
}
