/*
 * Adds moneyimake to one player's cash in Buildmanager about once a second: player1Cash when
 * whatPlayer is false, player2Cash when it is true.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


public class makeMoney : NetworkBehaviour
{


    Buildmanager buildmanager;

    [Header("false is player 1")]

    public bool whatPlayer;
    [SyncVar]
    public float timer = 1;

    public int moneyimake = 10;
    // Use this for initialization
    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer -=  Time.deltaTime;


        if (whatPlayer == false)
        {

            if (timer <= 0)
            {
                buildmanager.player1Cash = buildmanager.player1Cash + moneyimake;
                // The timer is reset to 1 rather than increased by 1, so any time below zero is
                // dropped and each payment of the default 10 comes slightly more than a second
                // after the last.
                timer = 1;

            }
        }


        if (whatPlayer == true)
        {

            if (timer <= 0)
            {
                buildmanager.player2Cash = buildmanager.player2Cash + moneyimake;
                timer = 1;

            }
        }
    }
}
