/*
 * Declares an empty networked behaviour with no members.
 */
using UnityEngine;
using UnityEngine.Networking;

public class playergun1 : NetworkBehaviour {
}
