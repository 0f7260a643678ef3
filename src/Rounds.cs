using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Drives the match flow across scenes: round text, the between-round countdown, win tallies, and
/// the return to the main menu after three wins.
/// </summary>
public class Rounds : MonoBehaviour
{
    protected UnityEngine.Random random;

    /// <summary>
    /// Counted down by FixedUpdate in whole steps; Update hides the round UI once it drops below 1,
    /// so 3 gives roughly three seconds of display.
    /// </summary>
    float Timer = 3; //3 seconds between rounds

    protected GameObject round;
    protected GameObject countDownTimer;
    protected GameObject Player1;
    protected GameObject Player2;

    protected TextMeshProUGUI roundText;
    protected TextMeshProUGUI countDownTimerText;

    protected bool betweenRounds;

    protected int player1Wins;
    protected int player2Wins;

    protected int whichRound = 1;

    protected bool mainMenuStart = true;
    protected bool StartingGame;

    /// <summary>
    /// Level scenes are build indices 1 to levels; index 0 is the main menu and is never picked as
    /// a round level.
    /// </summary>
    protected int levels = 5; //set to reflect # of game levels. For random scene generation

    public bool killme;
    public bool isWinner;


    /// <summary>
    /// Looks the fighters up itself, since beginRound calls it before its own lookup in the new scene.
    /// </summary>
    public void lockPlayers()
    {
        getPlayers();
        setPlayersEnabled(false);
    }

    public void unlockPlayers()
    {
        setPlayersEnabled(true);
    }

    // A destroyed fighter is skipped, as unlockPlayers keeps running after a death.
    void setPlayersEnabled(bool enabled)
    {
        if (Player1) { Player1.GetComponent<PlayerController>().enabled = enabled; }
        if (Player2) { Player2.GetComponent<PlayerController>().enabled = enabled; }
    }

    public void getPlayers()
    {
        //finds players in scene and stores for later info
        Player1 = GameObject.Find("Player1");
        Player2 = GameObject.Find("Player2");
    }


    /**
     * basic generation of round and game start
     */
    public void beginRound()
    {
        lockPlayers();
        // Players are looked up again because each round loads a new scene and old references
        // point at destroyed objects.
        Player1 = GameObject.Find("Player1");
        Player2 = GameObject.Find("Player2");
        roundText.text = "Round " + whichRound.ToString() ; 
    }

    public void beginGame()
    {
        if (StartingGame)
        {
            random = new UnityEngine.Random();
            round.SetActive(true);
            countDownTimer.SetActive(true);
            beginRound();



        }
    }


    /// <summary>
    /// Winner must be 1 or 2; any other value shows in the text but counts for no one, and the game
    /// ends only when someone reaches 3.
    /// </summary>
    public void endRound(int winner)
    {

        roundText.text = "Player " + winner.ToString() + " Wins Round";
        if (winner == 1)
        {
            player1Wins++;
        }
        else if(winner == 2)
        {
            player2Wins++;
        }

        if (player1Wins < 3 && player2Wins < 3)
        {
            round.SetActive(true);
            Timer = 3; //3 seconds between rounds
            whichRound++;
            // Range with int arguments excludes the upper bound, so levels + 1 yields 1 to 5
            // inclusive.
            int val = UnityEngine.Random.Range(1, levels + 1);
            Debug.Log("Loading round "+ (val+1));
            // Loading the scene fires activeSceneChanged, which calls beginGame and starts the
            // next round.
            SceneManager.LoadScene(val);
            Debug.Log("Right after load Scene");
        }
        else
        {
            Debug.Log("Reached Win State");
            if (player1Wins > player2Wins)
            {
                roundText.text = "Player 1 Wins Game";

            }
            else
            {
                roundText.text = "Player 2 Wins Game";

            }
            round.SetActive(true);

            Timer = 3; //3 seconds between rounds
            endGame(winner);
        }
    }

    public IEnumerator waiter()
    {
        yield return new WaitForSeconds(3);
    }
    public void endGame(int winner)
    {
        //pop up some recognition for the winner
        roundText.text = "Game Over";
        countDownTimerText.text = "Player " + winner.ToString() + " Wins";

        Timer = 3; //3 seconds between rounds

        // Requires a MainCamera-tagged object with an ActionShot component and a player named
        // Player1 or Player2 in the scene.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ActionShot>().StartActionShot(GameObject.Find("Player"+winner.ToString()));
        GameObject.FindGameObjectWithTag("Arena").GetComponent<AudienceSound>().PlayWin();

        // Raising isWinner here lets Update send everyone back to the menu once the Timer runs
        // out.
        whichRound++;
        isWinner = true;
    }

    void Start()
    {
        //on start we find our "play" button in main menu
        if (!this.StartingGame)
        {

            Debug.Log("Starting Game Now. Activating play button listener");
            // Requires an object named "Play Button" with a Button in the scene this starts in.
            GameObject.Find("Play Button").GetComponent<Button>().onClick.AddListener(playButtonListener);

        }


    }
    public void playButtonListener()
    {
        //For actual button listener
        SceneManager.LoadScene(1); // start at 1st level scene

        Debug.Log("Setting startinggame = true");
        this.StartingGame = true;
    }
    /// <summary>
    /// Both scene arguments go unused; it reacts to any scene change once a game has started.
    /// </summary>
    public void changedScene(Scene a, Scene b)
    {
        if (StartingGame)
        {
            //now begin setting up the round components
            beginGame();
       }
      
    }

    // Update is called once per frame
    void Update()
    {
        // Runs once per menu visit: it caches the UI text objects, then hides them until a game
        // begins.
        if (mainMenuStart)
        {
            //if we have a round element in the scene get its TMPro text component
                round = GameObject.Find("RoundText");
                countDownTimer = GameObject.Find("CountDownTimer");
                mainMenuStart = false;
                // GetComponent needs the object found above; if RoundText or CountDownTimer is
                // missing, this throws.
                roundText = round.GetComponent<TextMeshProUGUI>();
                countDownTimerText = countDownTimer.GetComponent<TextMeshProUGUI>();

                round.SetActive(false);
                countDownTimer.SetActive(false);
   
        }
        if (StartingGame) { countDownTimerText.text = Timer.ToString(); }
        //countdown timer
        if (Timer < 1)
        {

            // Checked every frame, so between rounds it keeps rehiding the UI until endRound sets
            // the Timer back to 3.
            round.SetActive(false);
            countDownTimer.SetActive(false);

            unlockPlayers();

            //now if winner go back to main menu
            if (isWinner)
            {
                killme = true;
                SceneManager.LoadScene(0);

                // The GameManager object is destroyed after loading the menu, so a new one can
                // start in that scene with fresh state.
                Destroy(GameObject.Find("GameManager"));
               
                // These fields are reset as well, in case this component keeps running with the
                // same state.
                betweenRounds = false;
                player1Wins = 0;
                player2Wins = 0;
                StartingGame = false;
                mainMenuStart = true;
                whichRound = 1;
                isWinner = false;
            }
        }

        //find players when scene changed
        SceneManager.activeSceneChanged -= changedScene;
        SceneManager.activeSceneChanged += changedScene;
    }
    int counter = 0; //fpsacount


    private void FixedUpdate()
    {
        //decrement timer about once per second of fixed updates
        if (StartingGame)
        {
            counter++;
            // At the default fixed step of 0.02 s this comes to 51 ticks per decrement, which is
            // just over one second.
            if (counter > 50)
            {
                counter = 0;
                Timer--;
            }
        }
    }

    /// <summary>
    /// Whoever is not named as the loser gets the round, so any name other than Player1's gives the
    /// round to player 1.
    /// </summary>
    public void declareRoundWinner(string loserName)
    {
         getPlayers();


        if (Player1.name!=loserName)
        {
            endRound(1);
        }
        else
        {
            endRound(2);
        }

    }


    
}
