/*
 * How-to-play screen reached from the settings menu. Back returns to settings and Choose only logs
 * a message. Its input actions are enabled and disabled with the object, so it reacts only while
 * shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class HowToPlay : MonoBehaviour
{
    MenuController controls;
    public GameObject SettingsMenu;
    public GameObject HowToPlayMenu;
    public GameObject Cursor;
    public GameObject CursorPlace;

    private void Awake()
    {
        controls = new MenuController();
        controls.Choose.Back.canceled += ctx => Back();
        // Up, Down, Left and Right are bound to an empty handler; only Choose and Back have an
        // effect.
        controls.Choose.Choose.canceled += ctx => Choose();
        controls.Choose.Left.canceled += ctx => DoNothing();
        controls.Choose.Right.canceled += ctx => DoNothing();
        controls.Choose.Up.canceled += ctx => DoNothing();
        controls.Choose.Down.canceled += ctx => DoNothing();
    }
    private void OnEnable()
    {
        controls.Choose.Enable();
    }
    private void OnDisable()
    {
        controls.Choose.Disable();
    }

    void DoNothing()
    {

    }
    private void Choose()
    {
        // Writes only a log line; no menu changes.
        Debug.Log("coming soon");
    }
    private void Back()
    {
        // Settings is re-enabled before this object is disabled, and disabling turns this screen's
        // input off through OnDisable.
        SettingsMenu.SetActive(true);
        HowToPlayMenu.SetActive(false);
        Cursor.SetActive(true);
        // Puts the cursor back on settings slot 2, the how-to-play row where SettingsMenu's
        // CursorIndex still is.
        Cursor.GetComponent<Transform>().transform.position = SettingsMenu.GetComponent<SettingsMenu>().CursorPlaces[2].GetComponent<Transform>().transform.position;
    }

}
