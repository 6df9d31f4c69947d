/*
 * Lets a click on a map node spawn the building currently selected in Buildmanager, and tints the
 * node while the cursor is over it and a building is selected. Clicks and hovers over UI elements
 * are ignored, as is a click when nothing is selected. CmdSpawnBuilding runs on the server,
 * instantiates the prefab at the node position plus positionOffset and spawns it for clients.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

/*
 * The main logic for map nodes.  Interacting with them will build a tower or turret.
 */ 
public class node : NetworkBehaviour
{

    Buildmanager buildmanager;

    public playercontrols playerr;

	public Color hovercolor;
	public Vector3 positionOffset;
    public Vector3 nodepos;
    public GameObject houseToBuild;
    private GameObject building;
    public GameObject building2;
    private Renderer rend;
    private Color startColor;



    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Update()
    {
        if (!isLocalPlayer)
        {
            return;
        }
    }

    void Start()
	{

        buildmanager = Buildmanager.instance;

        rend = GetComponent<Renderer>();
        // startColor is captured from the material here so that OnMouseExit can restore it after a
        // hover tint.
        startColor = rend.material.color;

    }

    public void OnMouseDown()
    {
        if (EventSystem.current.IsPointerOverGameObject())
            return;
        if (buildmanager.GetBuildingToBuild() == null)
        {
            return;
        }
        //If there's already a tower, don't put another one on it.
        if (building != null)
        {
            Debug.Log("cant build here");
            return;
        }
        CmdSpawnBuilding();
    }

    public void OnMouseEnter()
    {
        if (EventSystem.current.IsPointerOverGameObject())
            return;
        if (buildmanager.GetBuildingToBuild() == null)
        {
            return;
        }
            rend.material.color = hovercolor;
    }

    public void OnMouseExit()
    {
		rend.material.color = startColor;
	}


    [Command]
    public void CmdSpawnBuilding()
    {
        // This local hides the houseToBuild field, so the prefab always comes from Buildmanager at
        // the moment of spawning.
        GameObject houseToBuild = buildmanager.GetBuildingToBuild();
        building =    Instantiate(houseToBuild, transform.position + positionOffset, transform.rotation);
        NetworkServer.Spawn(building);
    }

    












}
