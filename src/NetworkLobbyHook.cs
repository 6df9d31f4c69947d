/*
 * When the server loads the game scene for a player, copies the colour chosen on that player's
 * lobby entry onto the playercolorChange component of the spawned game player.
 */
using UnityEngine;
using UnityEngine.Networking;
using Prototype.NetworkLobby;
using UnityEngine.UI;

public class NetworkLobbyHook : Prototype.NetworkLobby.LobbyHook
{
    public bool AI;

    Buildmanager buildmanager;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    public override void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
    {        LobbyPlayer lobby = lobbyPlayer.GetComponent<LobbyPlayer>();
        playercolorChange player = gamePlayer.GetComponent<playercolorChange>();
        player.color = lobby.playerColor;

    }



}
