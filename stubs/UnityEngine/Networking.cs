// Stand-in for the Unity engine: UNet in host mode, one process that is the server and the local client
// at once, and the legacy Network connections list.
using System;
using System.Collections.Generic;
using System.IO;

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

    public struct NetworkInstanceId
    {
        public uint Value;
    }

    public class NetworkIdentity : MonoBehaviour
    {
        public NetworkInstanceId netId { get; internal set; }
        public bool isLocalPlayer { get; internal set; }

        internal override void ResetClone()
        {
            base.ResetClone();
            netId = new NetworkInstanceId();
            isLocalPlayer = false;
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        protected delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        static readonly Dictionary<int, CmdDelegate> commands = new Dictionary<int, CmdDelegate>();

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
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

        protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            commands[cmdHash] = func;
        }

        // the one process is the server too: the command is read back and run here
        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            var reader = new NetworkReader(writer.ToArray());
            reader.ReadInt16();
            reader.ReadInt16();
            int hash = (int)reader.ReadPackedUInt32();
            reader.ReadNetworkId();
            if (commands.TryGetValue(hash, out CmdDelegate cmd))
                cmd(this, reader);
            else
                Debug.LogError("Found no receiver for incoming command [" + cmdName + "]");
        }
    }

    public static class NetworkServer
    {
        static uint lastId;

        public static bool active { get; internal set; }

        public static void Spawn(GameObject obj)
        {
            NetworkIdentity id = obj.GetComponent<NetworkIdentity>();
            if (id != null)
                id.netId = new NetworkInstanceId { Value = ++lastId };
            foreach (Component c in obj.components.ToArray())
                if (c is NetworkBehaviour b)
                    b.OnStartServer();
        }
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter() { writer = new BinaryWriter(stream); }

        public void Write(short value) { writer.Write(value); }
        public void Write(NetworkInstanceId value) { WritePackedUInt32(value.Value); }

        public void WritePackedUInt32(uint value)
        {
            for (; value >= 0x80; value >>= 7)
                writer.Write((byte)(value | 0x80));
            writer.Write((byte)value);
        }

        public byte[] ToArray() { return stream.ToArray(); }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        public NetworkReader(byte[] buffer) { reader = new BinaryReader(new MemoryStream(buffer)); }

        public short ReadInt16() { return reader.ReadInt16(); }
        public NetworkInstanceId ReadNetworkId() { return new NetworkInstanceId { Value = ReadPackedUInt32() }; }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = reader.ReadByte();
                value |= (uint)(b & 0x7f) << shift;
                if (b < 0x80)
                    return value;
            }
        }
    }

    public static class NetworkCRC
    {
        public static void RegisterBehaviour(string name, int channel) { }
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
