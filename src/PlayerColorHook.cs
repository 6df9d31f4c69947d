/*
 * Subclasses NetworkLobbyHook without adding or overriding any members.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PlayerColorHook : NetworkLobbyHook
{

}
