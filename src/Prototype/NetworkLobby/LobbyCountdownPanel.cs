/*
 * Exposes one UI Text field for showing a lobby countdown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prototype.NetworkLobby
{
    public class LobbyCountdownPanel : MonoBehaviour
    {
        public Text UIText;
    }
}
