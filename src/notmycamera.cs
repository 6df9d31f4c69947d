/*
 * A networked behaviour whose Update runs every frame but does nothing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class notmycamera : NetworkBehaviour
{



    void Update()
    {



    }



}
