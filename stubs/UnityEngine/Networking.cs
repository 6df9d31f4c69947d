// Stand-in for the Unity engine: UNet in host mode, one process that is the server and the local client
// at once, and the legacy Network connections list.
using System;

namespace UnityEngine
{
    public struct NetworkPlayer
    {
        public string ipAddress;
        public int port;
    }

    public static class Network
    {
        // no connection unless the host adds one
        public static NetworkPlayer[] connections = new NetworkPlayer[0];

        public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
        {
            connections = Array.FindAll(connections, p => !p.Equals(target));
        }
    }
}

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    public class NetworkIdentity : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }

        internal override void ResetClone()
        {
            base.ResetClone();
            isLocalPlayer = false;
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer { get { return NetworkServer.active; } }

        public bool isLocalPlayer
        {
            get
            {
                NetworkIdentity id = GetComponent<NetworkIdentity>();
                return id != null && id.isLocalPlayer;
            }
        }

        public virtual void OnStartServer() { }
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }

        public static void Spawn(GameObject obj)
        {
            foreach (Component c in obj.components.ToArray())
                if (c is NetworkBehaviour b)
                    b.OnStartServer();
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        void Awake()
        {
            if (singleton == null)
                singleton = this;
        }

        public virtual void ServerChangeScene(string newSceneName)
        {
            SceneManagement.SceneManager.LoadScene(newSceneName);
        }

        // called on a client when its connection to the server ends
        public virtual void OnClientDisconnect(NetworkConnection conn) { }
    }

    public class NetworkConnection { }

    public class NetworkLobbyPlayer : NetworkBehaviour { }

    public class NetworkLobbyManager : NetworkManager
    {
        public string playScene;

        // called on the server when every lobby player is ready
        public virtual void OnLobbyServerPlayersReady()
        {
            ServerChangeScene(playScene);
        }

        // called when a player's game scene has loaded; false stops the lobby player's handover
        public virtual bool OnLobbyServerSceneLoadedForPlayer(GameObject lobbyPlayer, GameObject gamePlayer) { return true; }
    }
}

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { }
}
