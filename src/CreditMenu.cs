/*
 * Credits screen that reacts only to a Back release; the other menu actions are bound to an empty
 * handler. Back hides the credits, shows the main menu and the cursor, and puts the cursor on
 * main-menu slot 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class CreditMenu : MonoBehaviour
{
    MenuController controls;
    public GameObject MainMenu;
    public GameObject CreditMenuObj;
    public GameObject Cursor;

    private void Awake()
    {
        controls = new MenuController();
        controls.Choose.Back.canceled += ctx => Back();
        controls.Choose.Choose.canceled += ctx => DoNothing();
        controls.Choose.Left.canceled += ctx => DoNothing();
        controls.Choose.Right.canceled += ctx => DoNothing();
        controls.Choose.Up.canceled += ctx => DoNothing();
        controls.Choose.Down.canceled += ctx => DoNothing();
    }
    private void OnEnable()
    {
        // Bindings are live only while this object is enabled, so hiding the credits stops it
        // reacting.
        controls.Choose.Enable();
    }
    private void OnDisable()
    {
        controls.Choose.Disable();
    }

    void DoNothing()
    {

    }
    private void Back()
    {
        MainMenu.SetActive(true);
        CreditMenuObj.SetActive(false);
        Cursor.SetActive(true);
        // Slot 2 is the row Menu.Choose uses to open credits, so the cursor returns to the row it
        // left from.
        Cursor.GetComponent<Transform>().transform.position = MainMenu.GetComponent<Menu>().cursorPlaces[2].GetComponent<Transform>().transform.position;
    }
}
