/*
 * The lobby's manager. When a player's game scene has loaded, it hands the lobby player and the game
 * player to the LobbyHook on its own object. When every lobby player is ready it counts down on the
 * countdown panel and then changes to the play scene; when the connection to the server ends it says
 * so on the info panel.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    public class LobbyManager : NetworkLobbyManager
    {
        public LobbyInfoPanel infoPanel;
        public LobbyCountdownPanel countdownPanel;
        public float prematchCountdown = 5f;

        // seconds left of the countdown, below 0 while none runs
        float countdown = -1f;

        public override bool OnLobbyServerSceneLoadedForPlayer(GameObject lobbyPlayer, GameObject gamePlayer)
        {
            LobbyHook hook = GetComponent<LobbyHook>();
            if (hook != null)
                hook.OnLobbyServerSceneLoadedForPlayer(this, lobbyPlayer, gamePlayer);

            return true;
        }

        public override void OnLobbyServerPlayersReady()
        {
            countdown = prematchCountdown;
        }

        void Update()
        {
            if (countdown < 0f)
                return;

            countdown -= Time.deltaTime;
            if (countdown <= 0f)
            {
                countdown = -1f;
                countdownPanel.gameObject.SetActive(false);
                ServerChangeScene(playScene);
                return;
            }

            countdownPanel.UIText.text = Mathf.CeilToInt(countdown).ToString();
            countdownPanel.gameObject.SetActive(true);
        }

        public override void OnClientDisconnect(NetworkConnection conn)
        {
            infoPanel.Display("Disconnected from the server", "Close", null);
        }
    }
}
