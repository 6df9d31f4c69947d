/*
 * A networked singleton component that holds match-wide state: each side's cash and unit counters,
 * kept as server-to-client SyncVars, plus prefab and spawn-point references and the menu's
 * difficulty and AI choices. Every frame, Update counts objects tagged rankPlayer to set ranked,
 * rolls two random values and runs down timers. Once begingame is 1, it pays both players income
 * each second. It then applies the current difficulty and AI selections: the server broadcasts
 * them with a ClientRpc, and a client sends a Command that the server relays as the same
 * ClientRpc. The menu handlers only step the selection indices, and Update wraps and applies them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class Buildmanager : NetworkBehaviour
{

    /// <summary>
    /// Set by the first Awake to run; later copies leave it unchanged and stay active alongside it.
    /// </summary>
    public static Buildmanager instance;

    public bool mapview;

    public int resume;
    public int begingame;
    /// <summary>
    /// Rerolled every frame to a value from 0 to 999.
    /// </summary>
    public int random2;
    /// <summary>
    /// Rerolled to 0–11, since the int Random.Range excludes its upper bound, once per choppertimer
    /// cycle.
    /// </summary>
    public int random1;
    //settings
    [Header("Is AI turned on?")]
    public bool AIon;
    public float musicvol = 0.5f;
    public float mouseSensitivity = 5;


    //map select
    public int mapselect;
    public Text yup;
    public GameObject yupref;
    public Text aitext;
    public GameObject aitextref;
    public int ainumeber;
    public int gamestart;

    public string changescene;


    [Header("Prefabs to spawn")]
    public GameObject housePrefab;
    public GameObject turret1;
    public GameObject turret2;
    public GameObject explosionPrefab;
    public GameObject muzzPrefab;
    public GameObject buildingToBuild;
    public GameObject escUI;

    public GameObject player1TankPrefab;
    public GameObject Player2TankPrefab;
    public GameObject player1ScoutPrefab;
    public GameObject player2ScoutPrefab;

    public Transform player1StartPostank;
    public Transform player2StartPostank;
    public Transform player1StartPoschopper;
    public Transform player2StartPoschopper;
    public Transform player1StartNuke;
    public Transform player2StartNuke;

    public GameObject gun1shot;

    public GameObject scoutshot;
    public GameObject tankshot;
    public GameObject turretshot;
    
    public GameObject impacteffect;

    public GameObject playerMuzzlePrefab, playerbulletPrefab;

    public GameObject chopper1;
    public GameObject chopper2;
    public GameObject nuke1;
    public GameObject nuke2;
    public GameObject generator1;
    public GameObject generator2;
    public GameObject jet1;
    public GameObject jet2;
    public GameObject juggernaut;
    public GameObject juggernaut2;

    public Vector3 neutPos;

    /// <summary>
    /// Decremented every frame but never reset in this class, so it keeps going further below zero.
    /// </summary>
    public float tanktimer = 2;

    [Header("Player choice")]
    public int IAmPlayer;

    /// <summary>
    /// The first roll of random1 happens after 3 seconds, and each later roll after 1 second.
    /// </summary>
    float choppertimer = 3;

    //rocket launcher upgrade system, bought by player 1's team (tank and scout units)

    [SyncVar]
    public int rocketammo;

    /// <summary>
    /// SyncVars flow from server to clients, so only values changed on the server reach the other
    /// peers.
    /// </summary>
    [SyncVar]
    public int tankamount;
    [SyncVar]
    public int scoutamount;
    [SyncVar]
    public int annihilatoramount;
    [SyncVar]
    public int chopperamount;
    [SyncVar]
    public int juggeramount;
    [SyncVar]
    public int nukeamount;
    [SyncVar]
    public int jetamount;
    [SyncVar]
    public int upgrademaingun;
    [SyncVar]
    public int upgradefireRate;

    //unit costs and amount for player 2
    [SyncVar]
    public int rocketammo2;
    [SyncVar]
    public int tankamount2;
    [SyncVar]
    public int scoutamount2;
    [SyncVar]
    public int annihilatoramount2;
    [SyncVar]
    public int chopperamount2;
    [SyncVar]
    public int juggeramount2;
    [SyncVar]
    public int nukeamount2;
    [SyncVar]
    public int jetamount2;
    [SyncVar]
    public int upgrademaingun2;
    [SyncVar]
    public int upgradefireRate2;

    public int tankCost = 200;
    public int ScoutCost = 50;

    [Header("whatsmesteamname")]
    public string mySteamName;

    //audio system
    [Header("Audio")]
    public AudioClip LaserShot;

    //Player 1 stats
    [SyncVar]
    [Header("Player 1 stats")]
    public int player1Cash = 3000;
    /// <summary>
    /// Added to player1Cash once per one-second timer tick while begingame is 1.
    /// </summary>
    public int moneyIncome = 25;
    public float timer = 1;

    //Player 2 stats
    [SyncVar]
    [Header("Player 2 stats")]
    public int player2Cash = 3000;
    public int moneyIncome2 = 25;

    [Header("Hit effects")]
    //effects when your getting hit
    public GameObject DamageUI;
    public GameObject glassUI1, glassUI2, glassUI3, glassUI4;

    //scoring, just very basic really
    [Header("SCORES")]
    public int Scorescout1;
    public int Scorescout2;
    public int Scoretank1;
    public int Scoretank2;
    public int Scorechopper1;
    public int Scorechopper2;
    public int Scoreanni1;
    public int Scoreanni2;
    public int Scorejet2;
    public int Scorejet1;

    //after the game determine the winner and io to next scene
    [Header("winning team")]
    public int whoWonTheGame;

    public int team1;
    public int team2;
    public int myscore;
    public int healthForHost;
    public int myhighscore;
    public int changescore;
    public int ImOnTeam;

    /// <summary>
    /// Set true once two or more rankPlayer objects exist; nothing in this class sets it back to
    /// false.
    /// </summary>
    [SyncVar]
    public bool ranked;
    public int howManyPlayers;

    [Header("AI Difficulty")]
    public float aidifficulty;
    public int Gameover;
    [Header("AI TURRETS")]
    public Transform AIturret1;
    public Transform AIturret2;
    public Transform AIturret3;
    public Transform AIturret4;
    public Transform AIturret5; //north
    public Transform AIturret6;
    public Transform AIturret7;
    public Transform AIturret8;
    public Transform AIturret9;
    public Transform AIturret10;
    public Transform AIturret11; //cluster south


    /// <summary>
    /// If an instance already exists, the first one is kept and this component is not registered.
    /// </summary>
    public void Awake()
    {
        if (instance != null)
        {

            return;
        }
        instance = this;
    }


    public GameObject GetBuildingToBuild()
    {
        return buildingToBuild;


    }

  

    /// <summary>
    /// Stores the chosen prefab for later retrieval through GetBuildingToBuild; no null check is
    /// made.
    /// </summary>
    public void SetBuildingtToBuild(GameObject build)
    {
       
        buildingToBuild = build;


    }



    // Update is called once per frame
    public void Update()
    {
        //global register how many playerss are in this game
        random2 = Random.Range(0, 1000);
        // Searches the scene for the tag on every frame; the count includes every active object
        // carrying the tag.
        howManyPlayers = GameObject.FindGameObjectsWithTag("rankPlayer").Length;

        if (howManyPlayers >= 2)
        {
            ranked = true;
        }


        choppertimer -= Time.deltaTime;

        // Example: with deltaTime 0.02, choppertimer reaches 0 after 150 frames (3 s), then after
        // every 50 frames (1 s).
        if(choppertimer <=0)
        {
            random1 = Random.Range(0, 12);
            choppertimer = 1;
            
        }

        // The timer is reset only inside the income block below, so before begingame is 1 it runs
        // negative and the first payout happens on the first frame the game begins.
        timer -= Time.deltaTime;

       
        tanktimer -= Time.deltaTime;

      

        //give both players cash over time, gradually influenced by difficulty scale
        if (timer <= 0 && begingame == 1)
        {
            player1Cash = player1Cash + moneyIncome;
            player2Cash = player2Cash + moneyIncome2;                

            if (aidifficulty == 1)
            {
                player2Cash = player2Cash + 10;
            }

            if (aidifficulty == 2)
            {
                player2Cash = player2Cash + 50;
            }

            if (aidifficulty == 3)
            {
                player2Cash = player2Cash + 100;
            }

            timer = 1;
        }







        //old code for host client menu
        if (mapselect >= 4)
        {
            mapselect = 0;
        }

        //here, change the text in the main menu and set it so the AI knows how hard they should really go
        if (mapselect == 0)
        {
            // The server pushes its selection to all clients. A client instead sends its selection
            // to the server, which rebroadcasts it.
            if (isServer)
            {
                Rpcmap(mapselect);

                // aidifficulty is written only when the yup label is assigned, so without the
                // label it keeps its previous value.
                if (yup != null)
                {
                    yup.text = "Easy";
                    aidifficulty = 0;
                }

            }
            else
            {
                Cmdmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Easy";
                    aidifficulty = 0;
                }

            }
        }

        if (mapselect == 1)
        {
            if (isServer)
            {
                Rpcmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Medium";
                    aidifficulty = 1;
                }

            }
            else
            {
                Cmdmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Medium";
                    aidifficulty = 1;
                }

            }
        }





        if (mapselect == 2)
        {
            if (isServer)
            {
                Rpcmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Hard";
                    aidifficulty = 2;
                }

            }
            else
            {
                Cmdmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Hard";
                    aidifficulty = 2;
                }
            }
        }

        if (mapselect == 3)
        {
            if (isServer)
            { 
                Rpcmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Insane";
                    aidifficulty = 3;
                }
            }
            else
            {
                Cmdmap(mapselect);

                if (yup != null)
                {
                    yup.text = "Insane";
                    aidifficulty = 3;
                }
            }
        }

        // ainumeber 0 means AI off and 1 means AI on, and AIon is re-asserted from it every frame.
        if (ainumeber == 0)
        {

            if (isServer)
            {
                Rpcai(ainumeber);

                AIon = false;
            }
            else
            {
                Cmdai(ainumeber);
                AIon = false;
            }
        }

        if (ainumeber == 1)
        {

            if (isServer)
            {
                Rpcai(ainumeber);

                AIon = true;
            }
            else
            {
                Cmdai(ainumeber);
                AIon = true;
            }
        }

        // This wrap runs after the checks. At 2, neither branch applies this frame, and AI is
        // switched off on the next frame.
        if (ainumeber >= 2)
        {
            ainumeber = 0;
        }
    }



    /// <summary>
    /// Runs on the server at a client's request and forwards the value to every client.
    /// </summary>
    [Command]
    public void Cmdmap(int map)
    {

        Rpcmap(map);

    }

    [Command]
    public void Cmdai(int ai)
    {

        Rpcai(ai);

    }


    /// <summary>
    /// Overwrites the local selection on each client. That client's Update then applies the
    /// matching label and aidifficulty.
    /// </summary>
    [ClientRpc]
    public void Rpcmap(int map)
    {

        mapselect = map;

    }

    [ClientRpc]
    public void Rpcai(int ai)
    {

        ainumeber = ai;

    }

    /// <summary>
    /// Sets ainumeber as well as the flag; otherwise the next Update would reset AIon from an
    /// ainumeber of 0.
    /// </summary>
    public void turnonAI()
    { 
       Debug.Log("ai");

        AIon = true;
        ainumeber = 1;
      
        
    }

    /// <summary>
    /// Only steps the index; Update performs the wrap back to 0 and applies the difficulty.
    /// </summary>
    public void mapchange()
    {

        mapselect += 1;

    }

    /// <summary>
    /// Steps the AI toggle; Update wraps values of 2 or more back to 0.
    /// </summary>
    public void aichange()
    {


        ainumeber += 1;

    }
}
