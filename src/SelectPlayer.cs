/*
 * Runs a lobby screen by counting objects tagged "Player" every frame and showing one filled slot
 * per player and empty slots for the rest. Once two players exist, a timer starts that stays on,
 * updates the countdown text and starts the game music once. After launchTime, input is disabled
 * and the hub is hidden; after dropTime, the match begins and the ball appears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectPlayer : MonoBehaviour
{
    public List<GameObject> slots, emptySlots;
    public GameObject ballGameObject, healthGameObject, hubGameObject, gameGameObject;
    public Text textCount;
    public float launchTime = 5f, dropTime = 7.5f;
    public AudioClip gameMusic;
    private int musicLaunched;
    public GameObject inputManager;
    public ManageMatchs match;
    private bool counterLaunch=false;
    private float counter=0;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int i = 0;
        foreach(GameObject go in slots)
        {
            // Slot i shows only when more than i players exist, e.g. 2 players show slots 0 and 1.
            go.SetActive(GameObject.FindGameObjectsWithTag("Player").Length>i);
            i++;
        }
        i = 0;
        foreach (GameObject go in emptySlots)
        {
            // With 2 players, empty slots 2 onward show and 0 and 1 hide.
            go.SetActive(GameObject.FindGameObjectsWithTag("Player").Length <= i);
            i++;
        }
        counterLaunch = counterLaunch || GameObject.FindGameObjectsWithTag("Player").Length >= 2;
        if (counterLaunch)
        {
            counter += Time.deltaTime;
            // After 3.4 seconds this shows 5 - 3 = 2.
            textCount.text = (launchTime - (int)counter) + "";
            if(musicLaunched == 0)
            {
                musicLaunched = 1;
            }
        }
        // State 0 is idle, 1 is pending and 2 is played.
        if (musicLaunched == 1){
            gameGameObject.GetComponent<AudioSource>().clip = gameMusic;
            gameGameObject.GetComponent<AudioSource>().Play();
            musicLaunched = 2;
        }
        if (counter >= launchTime)
        {
            inputManager.SetActive(false);
            hubGameObject.transform.localScale = new Vector2(0f, 0f);
        }
        if (counter >= dropTime)
        {
            match.gameBegin = true;
            healthGameObject.SetActive(true);
            ballGameObject.SetActive(true);
            ballGameObject.GetComponent<Animator>().Play("BallAppear");
            hubGameObject.SetActive(false);
        }
    }
}
