/*
 * Runs a timed match: counts elapsed time once gameBegin is set, shows the seconds left, and ends
 * the game when musicTime is reached. When only one tagged player remains, it credits that player
 * a point, restores every player to 3 life points and starts a new round. Once the game has ended,
 * a Choose release reloads scene 1 and a Back release loads scene 0; releases before then are
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class ManageMatchs : MonoBehaviour
{
    public int musicTime = 91;
    public List<LifePointsCount> managers;
    public bool gameBegin;
    public GameObject ball;
    public GameObject endOfGame;
    public Text counterText;
    public float counter;
    bool isFinished;
    public RectTransform newRoundSprite;
    MenuController controls;

    // Start is called before the first frame update
    void Start()
    {
        gameBegin = false;
    }


    private void Awake()
    {
        controls = new MenuController();
        controls.Choose.Choose.canceled += ctx => Restart();
        controls.Choose.Back.canceled += ctx => Quit();
    }

    private void OnEnable()
    {
        controls.Choose.Enable();
    }

    private void OnDisable()
    {
        controls.Choose.Disable();
    }

    void Restart()
    {
        if (isFinished)
        { SceneManager.LoadScene(1); }
    }
    void Quit()
    {
        if (isFinished)
        { SceneManager.LoadScene(0); }
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping counter keeps the shown time at "0 s" rather than going negative.
        if (counter >= musicTime)
        {
            ball.SetActive(false);
            endOfGame.SetActive(true);
            isFinished = true;
            counter = musicTime;

        }
        // Fires when exactly one object tagged Player remains during a started game.
        if (GameObject.FindGameObjectsWithTag("Player").Length == 1 && gameBegin)
        {
            StartCoroutine("NewRound");
            ball.SetActive(false);
            // Player indexes start at 1, so player index 2 adds to managers[1].
            managers[GameObject.FindGameObjectsWithTag("Player")[0].GetComponent<PlayerController>().getIndexPlayer() - 1].Points++;
            // Resources.FindObjectsOfTypeAll also returns inactive objects, so deactivated players
            // are reset too.
            foreach(PlayerController player in Resources.FindObjectsOfTypeAll<PlayerController>())
            {
                player.SetActive(true);
                player.lifePoints = 3;
                player.Reset();
            }
            ball.SetActive(true);
        }

        if (gameBegin)
        {
            counter += Time.deltaTime;
        }
        // With musicTime 91 and counter 10.7, the cast truncates to 10 and shows "81 s".
        counterText.text = "" + (musicTime - (int)counter) + " s";
    }

    IEnumerator NewRound()
    {
        newRoundSprite.localScale = new Vector2(1, 1);
        // The banner shows for half a second before the ball's appear animation plays.
        yield return new WaitForSeconds(.5f);
        newRoundSprite.localScale = new Vector2(0, 0);
        ball.GetComponent<Animator>().Play("BallAppear");
    }
}
