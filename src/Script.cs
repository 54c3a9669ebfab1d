/*
 * At start, hides every menu panel and the cursor, leaving only the background visible.
 */
using UnityEngine;

public class Script : MonoBehaviour
{
    public GameObject SettingsMenu;       
    public GameObject CreditsMenu;
    public GameObject MainMenu;
    public GameObject WaitingMenu;
    public GameObject Background;
    public GameObject HowToPLay;

    public GameObject Cursor;

    void Start()
    {
        MainMenu.SetActive(false);
        WaitingMenu.SetActive(false);
        Background.SetActive(true);
        CreditsMenu.SetActive(false);
        SettingsMenu.SetActive(false);
        Cursor.SetActive(false);
        HowToPLay.SetActive(false);
    }
}
