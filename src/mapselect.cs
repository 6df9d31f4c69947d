/*
 * Exposes changemap, which asks the NetworkManager singleton to change the server scene to
 * "forest"; the Buildmanager instance is cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class mapselect : NetworkBehaviour
{



    Buildmanager buildmanager;

    public string map;
    private string whatmap;
    public Text yup;
    // Use this for initialization

    void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void changemap()
    {
        NetworkManager.singleton.ServerChangeScene("forest");

    }
      

    

    

}
