/*
 * Plays the "upgradegun" animation whenever the shared Buildmanager's gun upgrade flag for this
 * object's side is set. The side is read each frame from the sibling whatcolorami component.
 */
using UnityEngine;

public class gunupgrade : MonoBehaviour
{
    Buildmanager buildmanager;
    int player;
    public Animator upgradegun;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }
    // Start is called before the first frame update
    void Start()
    {
        upgradegun = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        player = GetComponent<whatcolorami>().Iamplayer;

        // Players 1 and 3 read upgrademaingun, and players 2 and 4 read upgrademaingun2. Any other
        // player number plays nothing.
        if (player == 1 || player == 3)
        {
            if (buildmanager.upgrademaingun == 1)
            {
                upgradegun.Play("upgradegun");
            }
        }
        if (player == 2 || player == 4)
        {
            if (buildmanager.upgrademaingun2 == 1)
            {
                upgradegun.Play("upgradegun");
            }
        }
    }
}
