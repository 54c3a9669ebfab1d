/*
 * Runs the settings panel from MenuController actions that fire when a control is released. Up and
 * Down move the cursor through the CursorPlaces rows, and Choose acts on the current row: 0
 * toggles mute, 1 toggles the time flag read by getTimeType, 2 opens HowToPlay and 3 returns to
 * MainMenu. On row 0, Left and Right step the volume through setVolume, which clamps it and sends
 * zero or unmuting input to Mute. setVol writes AudioListener.volume and moves Slider. Check
 * entries 0/1 show the time flag and 2/3 the mute state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class SettingsMenu : MonoBehaviour
{
    private MenuController controls;
    bool IsTimeOnlySec = true;
    public GameObject MainMenu;
    public GameObject SettingsMenuObj;
    public GameObject HowToPlayMenu;
    public GameObject Cursor;
    public GameObject Slider;

    public List<GameObject> CursorPlaces;
    public List<GameObject> Check;

    public float step;
    int CursorIndex;

    public float DefaultVolume;
    bool IsMute = false;
    float OldVolume;


    void Awake()
    {
        controls = new MenuController();

        controls.Choose.Choose.canceled += ctx => Choose();
        controls.Choose.Back.canceled += ctx => Back();
        controls.Choose.Right.canceled += ctx => Right();
        controls.Choose.Left.canceled += ctx => Left();

        controls.Choose.Up.canceled += ctx => Up();
        controls.Choose.Down.canceled += ctx => Down();
    }

    void OnEnable()
    {
        controls.Choose.Enable();
    }

    void OnDisable()
    {
        controls.Choose.Disable();
    }

    private void Down()
    {
        CursorIndex++;
        // Wraps past the last row: with four places, index 3 becomes 4 % 4 = 0.
        CursorIndex %= CursorPlaces.Count;
        Cursor.GetComponent<Transform>().transform.position = CursorPlaces[CursorIndex].GetComponent<Transform>().transform.position;
    }

    private void Up()
    {
        CursorIndex--;
        if (CursorIndex<0)
        {
            CursorIndex = CursorPlaces.Count - 1;
        }
        Cursor.GetComponent<Transform>().transform.position = CursorPlaces[CursorIndex].GetComponent<Transform>().transform.position;
    }

    private void Choose()
    {
        switch (CursorIndex)
        {
            case 0:
                Mute(0);
                break;

            case 1:
                IsTimeOnlySec = !IsTimeOnlySec;
                Check[0].SetActive(IsTimeOnlySec);
                Check[1].SetActive(!IsTimeOnlySec);
                break;

            case 2:
                // Moves the cursor to HowToPlay's CursorPlace before that panel is shown.
                Cursor.GetComponent<Transform>().transform.position = HowToPlayMenu.GetComponent<HowToPlay>().CursorPlace.GetComponent<Transform>().transform.position;
                SettingsMenuObj.SetActive(false);
                HowToPlayMenu.SetActive(true);
                break;

            case 3:
                Back();
                break;

            default:
                break;
        }
    }

    private void Back()
    {
        MainMenu.SetActive(true);
        SettingsMenuObj.SetActive(false);
        // Settings opens again on row 0, where Menu.OpenSettings draws the cursor.
        CursorIndex = 0;
        // Puts the cursor on the second of Menu's cursorPlaces.
        Cursor.GetComponent<Transform>().transform.position = MainMenu.GetComponent<Menu>().cursorPlaces[1].GetComponent<Transform>().transform.position;
    }

    public bool getTimeType()
    {
        return IsTimeOnlySec;
    }

    private void Right()
    {
        if(CursorIndex == 0)
        {
            setVolume(AudioListener.volume + step);
        }
    }

    private void Left()
    {
        if (CursorIndex == 0)
        {
            setVolume(AudioListener.volume - step);
        }
    }

    void Start()
    {
        // setVol records the listener's previous volume, so OldVolume is then reset to
        // DefaultVolume.
        setVolume(DefaultVolume);
        OldVolume = DefaultVolume;
        Check[0].SetActive(IsTimeOnlySec);
        Check[1].SetActive(!IsTimeOnlySec);

        Check[2].SetActive(!IsMute);
        Check[3].SetActive(IsMute);
    }

    private void Mute(float volume)
    {
        IsMute = !IsMute;

        Check[2].SetActive(!IsMute);
        Check[3].SetActive(IsMute);

        // Unmuting restores OldVolume plus the passed value, at most 1; Choose passes zero.
        setVol(IsMute? 0 : Mathf.Min(OldVolume + volume, 1));
    }

    public void setVolume(float volume)
    {
        if(volume > 1 || volume < 0)
        {
            // Out-of-range values snap to the nearer end: 1.2 gives 1, and -0.1 gives 0, which
            // then takes the mute path.
            setVolume(volume > 0.5 ? 1 : 0);
        }
        else if((volume != 0 && IsMute) || volume == 0)
        {
            // Zero while already muted stays muted.
            if(volume != 0 || !IsMute)
                Mute(volume);
        }
        else
        {
            setVol(volume);
        }
    }

    public void setVol(float volume)
    {
        // Keeps the level from before this change, so muting at 0.6 stores 0.6 and the next unmute
        // restores it; Right while muted calls Mute(step), giving 0.6 + 0.1 = 0.7.
        OldVolume = AudioListener.volume;
        AudioListener.volume = volume;
        // Slider x runs linearly from -62 at volume 0 to 60.5 at volume 1.
        Slider.transform.localPosition = new Vector3(-62 + volume * 122.5f, 0.1f, 1);
    }
}
