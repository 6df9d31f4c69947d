/*
 * Base class whose per-player hook does nothing by default; subclasses override it to act when a
 * player's game scene loads.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    // Hook to make a local player spawning into its game room from the lobby presentation.
    public abstract class LobbyHook : MonoBehaviour
    {
        public virtual void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
        {

        }
    }
}
