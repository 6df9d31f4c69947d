/*
 * Each frame, turns unit counts queued on the shared Buildmanager into networked spawns for two
 * sides, and when the manager's AIon flag is set it also buys player-two units at random with
 * player2Cash. Each side has its own cooldown timer (tanktimer for player one, tanktimer2 for
 * player two). When a count is at least one and that side's timer is below zero, one unit spawns,
 * the count drops by one and, for most unit types, a score counter rises. Nukes skip the timers.
 * The spawn methods instantiate a prefab at a transform, pass it to NetworkServer.Spawn (which
 * needs an active server) and usually add a SpawnFlash effect at the same point. Start copies
 * prefabs and spawn points from Buildmanager, and Update refreshes some of them every frame.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CarSpawner : NetworkBehaviour
{
    /// <summary>
    /// Set from Buildmanager.instance in Awake and again in Start; every counter, cash value,
    /// prefab and spawn point this class uses is read through it.
    /// </summary>
    private Buildmanager buildmanager;
    public GameObject Player2ScoutSpawn;
    public GameObject Player2TankSpawn;
    public GameObject Player2TurretSpawn;
    public GameObject Player2annihilator;
    /// <summary>
    /// Spawn point for player-two tanks, scouts, annihilators and juggernauts; nothing here assigns
    /// it, so it comes from the inspector.
    /// </summary>
    public Transform Startposition;
    /// <summary>
    /// Transform of the object tagged "turretblock2", looked up in Start and again before each AI
    /// turret purchase; null when no such object exists.
    /// </summary>
    public Transform newturret;
    public GameObject chopperplayer1;
    public GameObject chopperplayer2;
    public GameObject nukeplayer1;
    public GameObject nukeplayer2;
    public GameObject jet1;
    public GameObject jet2;
    public GameObject juggernaut;
    public GameObject juggernaut2;


    [Header("Player1")]
    public Transform tankStartPlayer1;
    public GameObject tankprefabplayer1;
    public GameObject annihilatorplayer1;
    public GameObject Scoutplayer1;
    /// <summary>
    /// Optional effect prefab; every unit spawn method except the nukes and turretwave checks it
    /// for null before spawning it.
    /// </summary>
    public GameObject SpawnFlash;
    /// <summary>
    /// Jet spawn points (airport1 for player one, airport2 for player two), set only in the
    /// inspector.
    /// </summary>
    public Transform airport1;
    public Transform airport2;

    [Header("AI unit costs")]
    public bool AiTurnedOn;
    /// <summary>
    /// Copy of buildmanager.player2Cash refreshed each frame; AI purchases subtract from
    /// buildmanager.player2Cash directly, not from this copy.
    /// </summary>
    public int AICASH;
    /// <summary>
    /// Savings spent only on AI nukes; it grows by 5 to 19 about once a second, plus 5 on those
    /// ticks when player2Cash is at least 1500, so reaching nukecost 5000 takes several minutes.
    /// </summary>
    public int AIBANK;
    public int AIBANKamount;
    /// <summary>
    /// Rerolled every frame as a float in [0, 28]; the AI mode branches split this range among the
    /// unit types.
    /// </summary>
    public float whatToSpawn;
    [Header("AI base turrets")]
    public Transform turret1;
    public Transform turret2;
    public Transform turret3;
    public Transform turret4;
    public Transform turret5;
    public Transform turret6;
    public Transform turret7;
    public Transform turret8;
    public Transform turret9;
    public Transform turret10;
    public Transform turret11;
    public float whatTurretToSpawn;
    /// <summary>
    /// Added to the turret block's position when the AI places a turret.
    /// </summary>
    public Vector3 positionOffset;





    [Header("Tank timers")]
    public float tanktimer = 2f;
    public float tanktimer2 = 2f;
    /// <summary>
    /// Starts at 10, so the AI bank begins to grow after about ten seconds and then ticks at
    /// one-second intervals.
    /// </summary>
    public float AInuketimer = 10f;

    /// <summary>
    /// Costs are charged only by the AI mode branches; queued units of either player spawn here
    /// without any deduction.
    /// </summary>
    public int tankcost = 200;
    public int choppercost = 400;
    public int scoutcost = 50;
    public int annihilatorcost = 1500;
    public int jetcost = 1200;
    public int nukecost = 5000;
    public int juggercost = 5000;
    public int turretcost = 500;
    public float timebetweencars = 1f;
    /// <summary>
    /// AI purchase cooldown; it counts down only while buildmanager.AIon is true.
    /// </summary>
    private float countdown = 1f;


    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }
    /// <summary>
    /// Overwrites inspector values with the manager's prefabs and spawn points, so the manager's
    /// settings win.
    /// </summary>
    void Start()
    {
        buildmanager = Buildmanager.instance;
        AICASH = buildmanager.player2Cash;
        Player2TankSpawn = buildmanager.Player2TankPrefab;
        Player2ScoutSpawn = buildmanager.player2ScoutPrefab;
        Player2TurretSpawn = buildmanager.turret2;
        tankprefabplayer1 = buildmanager.player1TankPrefab;
        tankStartPlayer1 = buildmanager.player1StartPostank;
        Scoutplayer1 = buildmanager.player1ScoutPrefab;
        nukeplayer1 = buildmanager.nuke1;
        nukeplayer2 = buildmanager.nuke2;
        jet1 = buildmanager.jet1;
        jet2 = buildmanager.jet2;
        juggernaut = buildmanager.juggernaut;
        juggernaut2 = buildmanager.juggernaut2;
        turret1 = buildmanager.AIturret1;
        turret2 = buildmanager.AIturret2;
        turret3 = buildmanager.AIturret3;
        turret4 = buildmanager.AIturret4;
        turret5 = buildmanager.AIturret5;
        turret6 = buildmanager.AIturret6;
        turret7 = buildmanager.AIturret7;
        turret8 = buildmanager.AIturret8;
        turret9 = buildmanager.AIturret9;
        turret10 = buildmanager.AIturret10;
        turret11 = buildmanager.AIturret11;



        // FindGameObjectWithTag returns null when no object has the tag, so newturret is null
        // rather than an error.
        GameObject block = GameObject.FindGameObjectWithTag("turretblock2");
        newturret = block != null ? block.transform : null;
		AICASH = buildmanager.player2Cash;
        Player2TankSpawn = buildmanager.Player2TankPrefab;
        Player2ScoutSpawn = buildmanager.player2ScoutPrefab;
        Player2TurretSpawn = buildmanager.turret2;
        chopperplayer1 = buildmanager.chopper1;
        chopperplayer2 = buildmanager.chopper2;
       

        buildmanager = Buildmanager.instance;
    }
    public void Update()
    {
        // Re-read every frame so changes to the manager's cash and prefabs take effect at once.
        AICASH = buildmanager.player2Cash;
        Player2TankSpawn = buildmanager.Player2TankPrefab;
        Player2ScoutSpawn = buildmanager.player2ScoutPrefab;
        Player2TurretSpawn = buildmanager.turret2;
        turret1 = buildmanager.AIturret1;
        turret2 = buildmanager.AIturret2;
        turret3 = buildmanager.AIturret10;
        turret4 = buildmanager.AIturret11;
        turret5 = buildmanager.AIturret5;
        turret6 = buildmanager.AIturret6;
        turret7 = buildmanager.AIturret7;
        turret8 = buildmanager.AIturret8;
        turret9 = buildmanager.AIturret9;
        turret10 = buildmanager.AIturret3;
        turret11 = buildmanager.AIturret4;

        // The float overload of Random.Range includes both ends, so a roll of exactly 28 is
        // possible and falls in the juggernaut range.
        whatToSpawn = Random.Range(0f, 28f);
        whatTurretToSpawn = Random.Range(0f, 11f);

        //ai nuke
        if (buildmanager.player2Cash >= 1500 && AInuketimer <= 0)
        {
            AIBANK+= 5;
        }
        if (AInuketimer <= 0)
        {
            // The integer overload excludes the maximum, so the amount is 5 to 19.
            AIBANKamount = Random.Range(5, 20);
            AIBANK += AIBANKamount ;
            AInuketimer = 1f;
        }
        // Timers count down before the queue checks, so a unit spawns on the first frame its timer
        // passes zero.
        tanktimer -= Time.deltaTime;
        tanktimer2 -= Time.deltaTime;
		AInuketimer -= Time.deltaTime;

        // All of player one's branches test the same tanktimer in this order: annihilator, scout,
        // chopper, tank, jet, juggernaut. The first one that spawns resets the timer, which blocks
        // the rest that frame. For example, with an annihilator and a tank both queued, the
        // annihilator spawns, the timer becomes 8, and the tank waits about eight seconds.
        if (buildmanager.annihilatoramount >=1)
        {
          if(tanktimer < 0)
            {
                // Annihilators and juggernauts hold the queue for 8 seconds; the other units hold
                // it for 3.
                tanktimer = 8;
                SpawnAnihilator();
                buildmanager.annihilatoramount -= 1;
				buildmanager.Scoreanni1++;

			}
        }

        if (buildmanager.scoutamount >= 1)
        {
            if (tanktimer < 0)
            {
                tanktimer = 3;
                SpawnScout();
                buildmanager.scoutamount -= 1;
				buildmanager.Scorescout1++;
			}
        }


        if (buildmanager.chopperamount >= 1)
        {
            if (tanktimer < 0)
            {
                tanktimer = 3;
                Spawnchopper();
                buildmanager.chopperamount -= 1;
				buildmanager.Scorechopper1++;
			}
        }
        if (buildmanager.tankamount >= 1)
        {
            if(tanktimer < 0)
            {
                tanktimer = 3;
                Spawntank();
                buildmanager.tankamount -= 1;
				buildmanager.Scoretank1++;
			}
        }
        // Nukes ignore tanktimer and fire one per frame, so a count of 3 launches over three
        // consecutive frames.
        if (buildmanager.nukeamount >= 1)
        {
            FireNuke();
            buildmanager.nukeamount -= 1;
        }
        if (buildmanager.jetamount >= 1)
        {
            if (tanktimer < 0)
            {
                tanktimer = 3;
                Spawnjet();
                buildmanager.jetamount -= 1;
				buildmanager.Scorejet1++;
			}
        }
        if (buildmanager.juggeramount >= 1)
        {
            if (tanktimer < 0)
            {
                tanktimer = 8;
                Spawnjugger();
                buildmanager.juggeramount -= 1;
            }
        }

        // Player two's queue repeats the same order and reset values using tanktimer2, so the two
        // sides never delay each other.
        if (buildmanager.annihilatoramount2 >= 1)
        {
           if(tanktimer2 < 0)
            {
                tanktimer2 = 8;
                annihilator();
                buildmanager.annihilatoramount2 -= 1;
                buildmanager.Scoreanni2 += 1;
            }
        }

        if (buildmanager.scoutamount2 >= 1)
        {
            if (tanktimer2 < 0)
            {
                tanktimer2 = 3;
                Scoutwave();
                buildmanager.scoutamount2 -= 1;
                buildmanager.Scorescout2 += 1;
            }
        }


        if (buildmanager.chopperamount2 >= 1)
        {
            if (tanktimer2 < 0)
            {
                tanktimer2 = 3;
                Spawnchopper2();
                buildmanager.chopperamount2 -= 1;
                buildmanager.Scorechopper2 += 1;
            }
        }
        if (buildmanager.tankamount2 >= 1)
        {
            if (tanktimer2 < 0)
            {
                tanktimer2 = 3;
                Tankwave();
                buildmanager.tankamount2 -= 1;
                buildmanager.Scoretank2 += 1;
            }
        }
        if (buildmanager.nukeamount2 >= 1)
        {
            FireNuke2();
            buildmanager.nukeamount2 -= 1;
        }
        if (buildmanager.jetamount2 >= 1)
        {
            if (tanktimer2 < 0)
            {
                tanktimer2 = 3;
                jetwave();
                buildmanager.jetamount2 -= 1;
                buildmanager.Scorejet2 += 1;
            }
        }
        if (buildmanager.juggeramount2 >= 1)
        {
            if (tanktimer2 < 0)
            {
                tanktimer2 = 8;
                juggerwave();
                buildmanager.juggeramount2 -= 1;
            }
        }
        //ai mode
        if (buildmanager.AIon)
        {
            //spawns scout if AI rolls 0-1 on 28 sided dice
            if (whatToSpawn <= 1 && countdown <= 0 && buildmanager.player2Cash > scoutcost)
            {
                // The branches test disjoint ranges, so at most one fires per frame. A roll of
                // exactly 1 buys a scout, and a roll of exactly 3 goes to the annihilator, not the
                // tank. Exactly 14 matches no branch. Cash must be strictly greater than the cost:
                // with 200 cash the AI cannot buy a 200 tank.
                Scoutwave();
                buildmanager.player2Cash -= scoutcost;
                countdown = 3f;

                buildmanager.Scorescout2 += 1;
            }
            //spawns tank if AI rolls 1-3 on 28 sided dice 
            if (whatToSpawn > 1 && whatToSpawn < 3 && countdown <= 0 && buildmanager.player2Cash > tankcost)
            {
                Tankwave();
                buildmanager.player2Cash -= tankcost;
                countdown = 3f;

                buildmanager.Scoretank2 += 1;
            }
            //spawns annhilit if AI rolls 3-5 on 28 sided dice
            if (whatToSpawn >= 3 && whatToSpawn <= 5 && countdown <= 0 && buildmanager.player2Cash > annihilatorcost)
            {
                annihilator();
                buildmanager.player2Cash -= annihilatorcost;
                countdown = 8f;
                buildmanager.Scoreanni2 += 1;
            }
            //spawns chopper if AI rolls 5-6
            if (whatToSpawn > 5 && whatToSpawn <= 6 && countdown <= 0 && buildmanager.player2Cash > choppercost)
            {
                Spawnchopper2();
                buildmanager.player2Cash -= choppercost;
                countdown = 3f;

                buildmanager.Scorechopper2 += 1;
            }
            //spawns turret if AI rolls 6-14 on 28 sided dice
            if (whatToSpawn > 6 && whatToSpawn < 14 && countdown <= 0 && buildmanager.player2Cash > turretcost)
            {
                GameObject block = GameObject.FindGameObjectWithTag("turretblock2");
                newturret = block != null ? block.transform : null;
                // With no turret block, whatToSpawn becomes 1. Every later branch needs a roll
                // above 14, so nothing else is bought this frame, and the next frame rerolls.
                if (newturret == null)
                    whatToSpawn = 1;
                else
                {
                    turretwave();
                    buildmanager.player2Cash -= turretcost;
                    countdown = 3f;
                }

            }
            //spawns nuke if bank holds enough for it
            if (whatToSpawn > 14 && whatToSpawn <= 18 && AIBANK > nukecost)
            {
                // This branch checks only the roll and AIBANK, not countdown, so once the bank
                // exceeds 5000 a nuke can fire on any frame with a roll in (14, 18].
                FireNuke2();
                AIBANK -= nukecost;
                countdown = 3f;

            }
            //spawns jet if AI rolls 18-22 on 28 sided dice
            if (whatToSpawn > 18 && whatToSpawn <= 22 && countdown <= 0 && buildmanager.player2Cash > jetcost)
            {
                jetwave();
                buildmanager.player2Cash -= jetcost;
                countdown = 3f;
                buildmanager.Scorejet2 += 1;
            }
            //spawns juggernout if AI rolls 22-28 on 28 sided dice
            if (whatToSpawn > 22 && whatToSpawn <= 28 && countdown <= 0 && buildmanager.player2Cash > juggercost)
            {
                juggerwave();
                buildmanager.player2Cash -= juggercost;
                countdown = 8f;
            }
            // Decremented after the purchase checks, so a cooldown of 3 set this frame blocks
            // purchases for about three seconds.
            countdown -= Time.deltaTime;
        }
    }

    public override void OnStartServer()
    {
       
    }
    //AI spawns
    public void Tankwave()
    {
        // Player-two units spawn at Startposition; NetworkServer.Spawn creates the instance on the
        // connected clients.
        GameObject tank = Instantiate(Player2TankSpawn, Startposition.position, Startposition.rotation);
        NetworkServer.Spawn(tank);
        if(SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, Startposition.position, Startposition.rotation);
            NetworkServer.Spawn(flash);
        }
    }

    public void Scoutwave()
    {
        GameObject scout = Instantiate(Player2ScoutSpawn, Startposition.position, Startposition.rotation);
        NetworkServer.Spawn(scout);
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, Startposition.position, Startposition.rotation);
            NetworkServer.Spawn(flash);
        }
    }

    public void Spawnchopper2()
    {
        // Player-two choppers use the manager's player2StartPoschopper rather than Startposition.
        GameObject chopper = Instantiate(chopperplayer2, buildmanager.player2StartPoschopper.position, buildmanager.player2StartPoschopper.rotation);
        NetworkServer.Spawn(chopper);
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, buildmanager.player2StartPoschopper.position, buildmanager.player2StartPoschopper.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void annihilator()
    {
        // Player2annihilator is not assigned in Start or Update, so it must be set in the
        // inspector.
        GameObject annihilator = Instantiate(Player2annihilator, Startposition.position, Startposition.rotation);
        NetworkServer.Spawn(annihilator);
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, Startposition.position, Startposition.rotation);
            NetworkServer.Spawn(flash);
        }
    }

    public void turretwave()
    {
        // Uses newturret without a null check; the AI branch calls this only after confirming
        // newturret is not null. No flash is spawned for turrets.
        GameObject turret = Instantiate(Player2TurretSpawn, newturret.position + positionOffset, newturret.rotation);
        NetworkServer.Spawn(turret);
    }
    //player1 spawns
    public void Spawntank()
    {
        // Player one's methods skip the unit when its prefab is null but still spawn the flash.
        if (tankprefabplayer1 != null)
        {
            GameObject tank = Instantiate(tankprefabplayer1, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(tank);
        }
        if (SpawnFlash != null)
        {
                    GameObject flash = Instantiate(SpawnFlash, tankStartPlayer1.position, tankStartPlayer1.rotation);
                    NetworkServer.Spawn(flash);
        }

    }
    public void SpawnScout()
    {
        if (Scoutplayer1 != null)
        {
            GameObject scout = Instantiate(Scoutplayer1, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(scout);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void SpawnAnihilator()
    {
        if (annihilatorplayer1 != null)
        {
            GameObject annihilator = Instantiate(annihilatorplayer1, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(annihilator);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void Spawnchopper()
    {
        if (chopperplayer1 != null)
        {
            GameObject chopper = Instantiate(chopperplayer1, buildmanager.player1StartPoschopper.position, buildmanager.player1StartPoschopper.rotation);
            NetworkServer.Spawn(chopper);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, buildmanager.player1StartPoschopper.position, buildmanager.player1StartPoschopper.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void FireNuke()
    {
        // The nuke prefab and the manager's nuke start points are used without null checks.
        GameObject nuke = Instantiate(nukeplayer1, buildmanager.player1StartNuke.position, buildmanager.player1StartNuke.rotation);
        NetworkServer.Spawn(nuke);

    }
    public void FireNuke2()
    {
        GameObject nuke = Instantiate(nukeplayer2, buildmanager.player2StartNuke.position, buildmanager.player2StartNuke.rotation);
        NetworkServer.Spawn(nuke);
    }
    public void Spawnjet()
    {
        if (jet1 != null)
        {
            // Player one's jets spawn at airport1; player two's use airport2 in jetwave.
            GameObject jet1s = Instantiate(jet1, airport1.position, airport1.rotation);
            NetworkServer.Spawn(jet1s);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, airport1.position, airport1.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void jetwave()
    {
        if (jet2 != null)
        {
            GameObject jet = Instantiate(jet2, airport2.position, airport2.rotation);
            NetworkServer.Spawn(jet);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, airport2.position, airport2.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void Spawnjugger()
    {
        if (juggernaut != null)
        {
            // Player one's juggernaut uses the same start point as player one's tanks and scouts.
            GameObject jugger = Instantiate(juggernaut, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(jugger);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, tankStartPlayer1.position, tankStartPlayer1.rotation);
            NetworkServer.Spawn(flash);
        }
    }
    public void juggerwave()
    {
        if (juggernaut2 != null)
        {
            // Player two's juggernaut spawns at Startposition, like the other player-two ground
            // units.
            GameObject jugger = Instantiate(juggernaut2, Startposition.position, Startposition.rotation);
            NetworkServer.Spawn(jugger);
        }
        if (SpawnFlash != null)
        {
            GameObject flash = Instantiate(SpawnFlash, Startposition.position, Startposition.rotation);
            NetworkServer.Spawn(flash);
        }
    }
}
