/*
 * The lobby's manager. When a player's game scene has loaded, it hands the lobby player and the game
 * player to the LobbyHook on its own object.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    public class LobbyManager : NetworkLobbyManager
    {
        public override bool OnLobbyServerSceneLoadedForPlayer(GameObject lobbyPlayer, GameObject gamePlayer)
        {
            LobbyHook hook = GetComponent<LobbyHook>();
            if (hook != null)
                hook.OnLobbyServerSceneLoadedForPlayer(this, lobbyPlayer, gamePlayer);

            return true;
        }
    }
}
