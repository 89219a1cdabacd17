// Stand-in for Unity's legacy networking: a server and a client of the same process, messages and RPCs delivered next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkStateSynchronization { Off = 0, ReliableDeltaCompressed = 1, Unreliable = 2 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

	public enum NetworkConnectionError
	{
		NoError = 0, RSAPublicKeyMismatch = 21, InvalidPassword = 23, ConnectionFailed = 15, TooManyConnectedPlayers = 18, ConnectionBanned = 22,
		AlreadyConnectedToServer = 16, AlreadyConnectedToAnotherServer = -1, CreateSocketOrThreadFailure = -2, IncorrectParameters = -3, EmptyConnectTarget = -4,
		InternalDirectConnectFailed = -5, NATTargetNotConnected = 69, NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
	}

	public struct NetworkPlayer
	{
		internal int index;
		internal NetworkPlayer(int index) { this.index = index; }

		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return index == 0 ? Network.serverPort : Network.serverPort + index; } }
		public string externalIP { get { return ipAddress; } }
		public int externalPort { get { return port; } }
		public string guid { get { return "player-" + index; } }

		public static bool operator ==(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.index == rhs.index; }
		public static bool operator !=(NetworkPlayer lhs, NetworkPlayer rhs) { return lhs.index != rhs.index; }
		public override bool Equals(object other) { return other is NetworkPlayer p && p.index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkViewID
	{
		internal int id;
		internal NetworkViewID(int id) { this.id = id; }

		public static NetworkViewID unassigned { get { return new NetworkViewID(0); } }
		public bool isMine { get { return true; } }
		public NetworkPlayer owner { get { return Network.player; } }

		public static bool operator ==(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id == rhs.id; }
		public static bool operator !=(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id != rhs.id; }
		public override bool Equals(object other) { return other is NetworkViewID v && v.id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "ViewID 0 " + id; }
	}

	public struct NetworkMessageInfo
	{
		public double timestamp { get; internal set; }
		public NetworkPlayer sender { get; internal set; }
		public NetworkView networkView { get; internal set; }
	}

	public sealed class NetworkView : Behaviour
	{
		static int lastID;
		public Component observed;
		public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;
		public int group;
		[NonSerialized] NetworkViewID m_ViewID = NextID();

		internal static NetworkViewID NextID() { return new NetworkViewID(++lastID); }

		public NetworkViewID viewID { get { return m_ViewID; } set { m_ViewID = value; } }
		public bool isMine { get { return true; } }
		public NetworkPlayer owner { get { return Network.player; } }

		public static NetworkView Find(NetworkViewID viewID) { return Object.FindObjectsOfType<NetworkView>().FirstOrDefault(v => v.viewID == viewID); }

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (!Network.Connected) { Debug.LogError("Can't send RPC function since no connection was started."); return; }
			NetworkView[] others = Object.FindObjectsOfType<NetworkView>().Where(v => v.viewID == viewID && v != this).ToArray();
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered)
			{
				Call(this, name, args);
				foreach (NetworkView v in others) Network.Later(() => Call(v, name, args));
			}
			else Deliver(others, name, args);
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (!Network.Connected) { Debug.LogError("Can't send RPC function since no connection was started."); return; }
			Deliver(Object.FindObjectsOfType<NetworkView>().Where(v => v.viewID == viewID && v != this).ToArray(), name, args);
		}

		// Both sides live in this process: the other side is the view with the same ID, or this one.
		void Deliver(NetworkView[] others, string name, object[] args)
		{
			if (others.Length == 0) others = new[] { this };
			foreach (NetworkView v in others) Network.Later(() => Call(v, name, args));
		}

		static void Call(NetworkView view, string name, object[] args)
		{
			if (!view) return;
			NetworkMessageInfo info = new NetworkMessageInfo { timestamp = Time.realtimeSinceStartup, sender = Network.player, networkView = view };
			bool found = false;
			foreach (MonoBehaviour mb in view.GetComponents<MonoBehaviour>())
				foreach (MethodInfo m in Messages.Find(mb.GetType(), name))
				{
					if (m.GetCustomAttribute<RPC>() == null) continue;
					ParameterInfo[] ps = m.GetParameters();
					object[] call = args;
					if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo)) call = args.Concat(new object[] { info }).ToArray();
					if (ps.Length != call.Length) continue;
					found = true;
					Messages.Invoke(mb, m, call);
				}
			if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + view.name + "'");
		}
	}

	public static class Network
	{
		static readonly List<Action> pending = new List<Action>();
		static readonly List<NetworkPlayer> clients = new List<NetworkPlayer>();
		static int lastPlayer;
		internal static int serverPort;
		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }
		public static int maxConnections { get; set; }
		public static string incomingPassword { get; set; } = "";
		public static float sendRate { get; set; } = 15f;
		public static bool isMessageQueueRunning { get; set; } = true;
		public static int minimumAllocatableViewIDs { get; set; } = 100;
		public static bool useNat { get; set; }

		internal static bool Connected { get { return isServer || isClient; } }

		public static NetworkPeerType peerType { get { return isServer ? NetworkPeerType.Server : (isClient ? NetworkPeerType.Client : NetworkPeerType.Disconnected); } }
		public static NetworkPlayer player { get { return isClient && clients.Count > 0 ? clients[clients.Count - 1] : new NetworkPlayer(0); } }
		public static NetworkPlayer[] connections { get { return isServer ? clients.ToArray() : (isClient ? new[] { new NetworkPlayer(0) } : new NetworkPlayer[0]); } }
		public static double time { get { return Time.realtimeSinceStartup; } }

		internal static void Later(Action a) { pending.Add(a); }

		internal static void Process()
		{
			if (!isMessageQueueRunning) return;
			Action[] now = pending.ToArray();
			pending.Clear();
			foreach (Action a in now) a();
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort) { return InitializeServer(connections, listenPort, false); }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (isServer) return NetworkConnectionError.AlreadyConnectedToServer;
			isServer = true;
			serverPort = listenPort;
			maxConnections = connections;
			Later(() => EngineLoop.SendToAll("OnServerInitialized", null));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort) { return Connect(IP, remotePort, ""); }

		public static NetworkConnectionError Connect(string IP, int remotePort, string password)
		{
			if (isClient) return NetworkConnectionError.AlreadyConnectedToServer;
			NetworkConnectionError error = !isServer || remotePort != serverPort ? NetworkConnectionError.ConnectionFailed
				: password != incomingPassword ? NetworkConnectionError.InvalidPassword
				: clients.Count >= maxConnections ? NetworkConnectionError.TooManyConnectedPlayers : NetworkConnectionError.NoError;
			if (error != NetworkConnectionError.NoError)
			{
				Later(() => EngineLoop.SendToAll("OnFailedToConnect", error));
				return error;
			}
			NetworkPlayer p = new NetworkPlayer(++lastPlayer);
			clients.Add(p);
			isClient = true;
			Later(() =>
			{
				EngineLoop.SendToAll("OnPlayerConnected", p);
				EngineLoop.SendToAll("OnConnectedToServer", null);
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect() { Disconnect(200); }

		public static void Disconnect(int timeout)
		{
			if (!Connected) return;
			NetworkPlayer[] gone = clients.ToArray();
			isServer = isClient = false;
			clients.Clear();
			pending.Clear();
			foreach (NetworkPlayer p in gone) EngineLoop.SendToAll("OnPlayerDisconnected", p);
			EngineLoop.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			if (!clients.Remove(target)) return;
			isClient = clients.Count > 0;
			Later(() =>
			{
				EngineLoop.SendToAll("OnPlayerDisconnected", target);
				EngineLoop.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
			});
		}

		public static NetworkViewID AllocateViewID() { return NetworkView.NextID(); }
		public static int GetAveragePing(NetworkPlayer player) { return 0; }
		public static int GetLastPing(NetworkPlayer player) { return 0; }
		public static void RemoveRPCs(NetworkPlayer playerID) { }
		public static void RemoveRPCs(NetworkViewID viewID) { }
		public static void DestroyPlayerObjects(NetworkPlayer playerID) { }
		public static void SetSendingEnabled(int group, bool enabled) { }

		public static void Destroy(GameObject gameObject) { Object.Destroy(gameObject); }
		public static void Destroy(NetworkViewID viewID) { NetworkView v = NetworkView.Find(viewID); if (v) Object.Destroy(v.gameObject); }

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return Object.Instantiate(prefab, position, rotation); }

		internal static void Reset()
		{
			pending.Clear();
			clients.Clear();
			isServer = isClient = false;
			serverPort = 0;
			lastPlayer = 0;
			incomingPassword = "";
			isMessageQueueRunning = true;
		}
	}
}
