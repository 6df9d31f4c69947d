/*
 * The lobby's player, with the colour chosen in the lobby.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    public class LobbyPlayer : NetworkLobbyPlayer
    {
        public Color playerColor = Color.white;
    }
}
