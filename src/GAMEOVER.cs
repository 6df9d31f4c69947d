/*
 * Handles the end of a match. Start sets the shared Buildmanager's changescore from the winning
 * team and drops a single open connection. Update then runs every frame: it keeps the game frozen,
 * frees the cursor, removes the player HUD and copies both teams' per-vehicle scores into the Text
 * fields. Button handlers switch scenes, quit or hide the escape menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class GAMEOVER : NetworkBehaviour{




    /// <summary>
    /// Cached in Awake so that Start, which Unity calls after Awake, can read the shared instance.
    /// </summary>
    private Buildmanager buildmanager;

    /// <summary>
    /// Each pair ending in 1 and 2 shows the two teams' totals for one vehicle type, filled from
    /// Buildmanager in Update.
    /// </summary>
    public Text ss1;
    public Text ss2;
    public Text st1;
    public Text st2;
    public Text sh1;
    public Text sh2;
    public Text sa1;
    public Text sa2;
    public Text SJ1;
    public Text SJ2;

    public int currentscore;

    public string name;
    private int score = 5;

    private int lowerscore = 3;

    public GameObject allobs;

    public Text ScoreText;

    public GameObject escUI;

    public GameObject alarmsound;



    void Awake()
    {

        buildmanager = Buildmanager.instance;


    }

    // Use this for initialization
    public void Start () {


        alarmsound = GameObject.Find("fireworks");

        Destroy(alarmsound);

        name = Steamworks.SteamFriends.GetPersonaName();


        // Teams 1 and 3 share a side, as do teams 2 and 4. The winning side gets changescore 1 and
        // the losing side 5, so whoWonTheGame 2 with ImOnTeam 3 gives 5. Any other whoWonTheGame
        // value leaves changescore unchanged.
        if (buildmanager.whoWonTheGame == 1)
        {
            if (buildmanager.ImOnTeam == 1 || buildmanager.ImOnTeam == 3)
            {
                buildmanager.changescore = 1;
            }
        }

        if (buildmanager.whoWonTheGame == 2)
        {
            if (buildmanager.ImOnTeam == 2 || buildmanager.ImOnTeam == 4)
            {
                buildmanager.changescore = 1;
            }
        }

        if (buildmanager.whoWonTheGame == 2)
        {
            if (buildmanager.ImOnTeam == 1 || buildmanager.ImOnTeam == 3)
            {
                buildmanager.changescore = 5;
            }
        }


        if (buildmanager.whoWonTheGame == 1)
        {
            if (buildmanager.ImOnTeam == 2 || buildmanager.ImOnTeam == 4)
            {
                buildmanager.changescore = 5;
            }
        }

        // Only exactly one connection is closed; with none or several, the state is only logged.
        if (Network.connections.Length == 1)
        {
            Debug.Log("Disconnecting: " + Network.connections[0].ipAddress + ":" + Network.connections[0].port);
            Network.CloseConnection(Network.connections[0], true);
        }
        else if (Network.connections.Length == 0)
        {
            Debug.Log("No one is connected");
        }
        else if (Network.connections.Length > 1)
        {
            Debug.Log("Too many connections. Are we running a server?");
        }
    }



    // Update is called once per frame
    public void Update () {


        // Update keeps running while timeScale is 0, so these lines hold the cursor free and the
        // game paused on every frame.
        Cursor.lockState = CursorLockMode.None;

        Destroy(alarmsound);

        currentscore = buildmanager.myhighscore;


        Time.timeScale = 0;

        buildmanager.Gameover = 1;

        // Looks up the HUD tagged playerUI every frame and destroys it.
        allobs = GameObject.FindGameObjectWithTag("playerUI");

                    Destroy(allobs);
        
        sa1.text = buildmanager.Scoreanni1.ToString();
        sa2.text = buildmanager.Scoreanni2.ToString();
        ss1.text = buildmanager.Scorescout1.ToString();
        ss2.text = buildmanager.Scorescout2.ToString();
        st1.text = buildmanager.Scoretank1.ToString();
        st2.text = buildmanager.Scoretank2.ToString();
        sh1.text = buildmanager.Scorechopper1.ToString();
        sh2.text = buildmanager.Scorechopper2.ToString();
        SJ1.text = buildmanager.Scorejet1.ToString();
        SJ2.text = buildmanager.Scorejet2.ToString();

    }

    public void mainmenu()
    {

        SceneManager.LoadScene("MainMenu");
    }

    public void ExitGame()
    {

        Application.Quit();
    }

    public void OPTIONS()
    {




    }

    public void Resume()
    {
        escUI.SetActive(false);

    }
}
