/*
 * Colors a networked mech. The SyncVar color, set on the server, is copied to clients, and Start
 * applies it once to this object's MeshRenderer and to the eleven assigned renderers.
 */
using UnityEngine;
using UnityEngine.Networking;

public class playercolorChange : NetworkBehaviour {
    [SyncVar]
    public Color color;

    [Header("mech mesh color")]

    public Renderer mycolor;
    public Renderer mycolor2;
    public Renderer mycolor3;
    public Renderer mycolor4;
    public Renderer mycolor5;
    public Renderer mycolor6;
    public Renderer mycolor7;
    public Renderer mycolor8;
    public Renderer mycolor9;
    public Renderer mycolor10;
    public Renderer mycolor11;

    MeshRenderer rends ;


	// Use this for initialization
	void Start () {
        rends = GetComponent<MeshRenderer>();
        rends.material.color = color;


        // Each renderer must be assigned, since a missing one throws here and leaves the following
        // renderers uncolored. Reading material gives each renderer its own copy.
        mycolor.material.color = color;
        mycolor2.material.color = color;
        mycolor3.material.color = color;
        mycolor4.material.color = color;
        mycolor5.material.color = color;
        mycolor6.material.color = color;
        mycolor7.material.color = color;
        mycolor8.material.color = color;
        mycolor9.material.color = color;
        mycolor10.material.color = color;
        mycolor11.material.color = color;
    }
}
