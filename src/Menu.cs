/*
 * Main menu: Up and Down releases cycle the cursor through cursorPlaces, and a Choose release acts
 * on the current row by opening the game scene, the settings menu or the credits, or by quitting.
 * A Choose release that arrives before the first Update after the menu is enabled is swallowed, so
 * the press that brought the player back here does not also select a row. Left, Right and Back are
 * bound to empty handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class Menu : MonoBehaviour
{
    MenuController controls;
    public List<GameObject> cursorPlaces;
    public GameObject cursor;
    public GameObject MainMenu;
    public GameObject SettingsMenu;
    public GameObject CreditsMenu;
    /// <summary>
    /// Kept across disables, so returning from credits or settings resumes on the same row.
    /// </summary>
    int CursorIndex;
    bool IsFirstFrame;
    bool WaitingForRelease;
    
    private void Awake()
    {
        controls = new MenuController();
        controls.Choose.Up.canceled += ctx => Up();
        controls.Choose.Down.canceled += ctx => Down();
        // TestChoose is subscribed before Choose, so on the first frame Choose finds
        // WaitingForRelease already set and ignores that release.
        controls.Choose.Choose.canceled += ctx => TestChoose();
        controls.Choose.Choose.canceled += ctx => Choose();
        controls.Choose.Left.canceled += ctx => Left();
        controls.Choose.Right.canceled += ctx => Right();
        controls.Choose.Back.canceled += ctx => Back();
    }
    private void OnEnable()
    {
        controls.Choose.Enable();
        // Cleared by the next Update, so only releases before that count as first-frame.
        IsFirstFrame = true;
    }
    private void OnDisable()
    {
        controls.Choose.Disable();
    }
    /// <summary>
    /// A Choose release in the activation frame sets WaitingForRelease, so Choose ignores that
    /// release once.
    /// </summary>
    void TestChoose()
    {
        if (IsFirstFrame)
        { WaitingForRelease = true;  }
    }
    void Left()
    {
       
    }
    void Right()
    {
        
    }
    void Back()
    {
       
    }

    private void Update()
    {
        IsFirstFrame = false;
    }

    void Down()
    {
        // Wraps around: with four places, Down from 3 goes to 0.
        CursorIndex++;
        if(CursorIndex >= cursorPlaces.Count)
        {
            CursorIndex = 0;
        }
        cursor.GetComponent<Transform>().transform.position = cursorPlaces[CursorIndex].GetComponent<Transform>().transform.position;
    }

    void Up()
    {
        // Up from 0 wraps to the last place, Count - 1.
        CursorIndex--;
        if (CursorIndex < 0)
        {
            CursorIndex = cursorPlaces.Count - 1;
        }
        cursor.GetComponent<Transform>().transform.position = cursorPlaces[CursorIndex].GetComponent<Transform>().transform.position;
    }

    void Choose()
    {
        // Clearing the flag means only one release is swallowed.
        if (WaitingForRelease)
        { WaitingForRelease = false;  }
        else
        {
            // Row order must match cursorPlaces: 0 game, 1 settings, 2 credits, 3 quit; any other
            // index does nothing.
            switch (CursorIndex)
            {
                case 0:
                    OpenGame();
                    break;
                case 1:
                    OpenSettings();
                    break;
                case 2:
                    OpenCredits();
                    break;
                case 3:
                    Quit();
                    break;
                default:
                    break;
            }
        }
    }

    public void OpenGame()
    {
        SceneManager.LoadScene("GameScene");
    }
    public void OpenSettings()
    {
        SettingsMenu.SetActive(true);
        // The cursor stays visible and moves to settings slot 0, whereas opening credits hides it.
        cursor.GetComponent<Transform>().transform.position = SettingsMenu.GetComponent<SettingsMenu>().CursorPlaces[0].GetComponent<Transform>().transform.position;
        // Disabling last turns off this menu's input through OnDisable.
        MainMenu.SetActive(false);
    }
    public void OpenCredits()
    {
        CreditsMenu.SetActive(true);
        MainMenu.SetActive(false);
        // CreditMenu.Back shows the cursor again.
        cursor.SetActive(false);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
