// Stand-in for Unity's legacy networking: a server and a client of the same process, messages and RPCs delivered next frame.
// The server is at the address its device had when it started; a client connects only to that address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The buffered modes store nothing here: OthersBuffered goes the same way as Others, and
	/// AllBuffered the same way as All. A player who connects later never gets these calls, unlike
	/// Unity, which replays buffered RPCs to new players.
	/// </summary>
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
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
		internal string address;
		internal NetworkPlayer(int index, string address) { this.index = index; this.address = address; }

		public string ipAddress { get { return address ?? Network.localAddress; } }

		public override bool Equals(object other) { return other is NetworkPlayer p && p.index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkViewID
	{
		internal int id;
		internal NetworkViewID(int id) { this.id = id; }

		public static bool operator ==(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id == rhs.id; }
		public static bool operator !=(NetworkViewID lhs, NetworkViewID rhs) { return lhs.id != rhs.id; }
		public override bool Equals(object other) { return other is NetworkViewID v && v.id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return "ViewID 0 " + id; }
	}

	/// <summary>
	/// Carries no data here, while Unity's fills in the sender, timestamp and network view for the
	/// receiving method.
	/// </summary>
	public struct NetworkMessageInfo
	{
	}

	public sealed class NetworkView : Behaviour
	{
		static int lastID;
		[NonSerialized] NetworkViewID m_ViewID = NextID();

		internal static NetworkViewID NextID() { return new NetworkViewID(++lastID); }

		public NetworkViewID viewID { get { return m_ViewID; } set { m_ViewID = value; } }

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

		// Both sides live in this process: the other side is the view with the same ID, or this one.
		void Deliver(NetworkView[] others, string name, object[] args)
		{
			if (others.Length == 0) others = new[] { this };
			foreach (NetworkView v in others) Network.Later(() => Call(v, name, args));
		}

		static void Call(NetworkView view, string name, object[] args)
		{
			if (!view) return;
			NetworkMessageInfo info = new NetworkMessageInfo();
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
		internal static string serverAddress;
		// this device's address on its local network; a test changes it to play another device
		public static string localAddress = "127.0.0.1";
		public static bool isServer { get; private set; }
		public static bool isClient { get; private set; }
		public static int maxConnections { get; set; }

		internal static bool Connected { get { return isServer || isClient; } }

		public static NetworkPlayer player { get { return isClient && clients.Count > 0 ? clients[clients.Count - 1] : new NetworkPlayer(0, null); } }
		public static NetworkPlayer[] connections { get { return isClient ? new[] { new NetworkPlayer(0, serverAddress) } : (isServer ? clients.ToArray() : new NetworkPlayer[0]); } }

		internal static void Later(Action a) { pending.Add(a); }

		internal static void Process()
		{
			Action[] now = pending.ToArray();
			pending.Clear();
			foreach (Action a in now) a();
		}

		/// <summary>
		/// useNat is ignored, so no NAT punchthrough takes place and the NAT errors are never
		/// returned.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (isServer) return NetworkConnectionError.AlreadyConnectedToServer;
			isServer = true;
			serverPort = listenPort;
			serverAddress = localAddress;
			maxConnections = connections;
			Later(() => EngineLoop.SendToAll("OnServerInitialized", null));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(string IP, int remotePort) { return Connect(IP, remotePort, ""); }

		/// <summary>
		/// The password is ignored, so InvalidPassword is never returned; Unity checks it against
		/// the server's incoming password.
		/// </summary>
		public static NetworkConnectionError Connect(string IP, int remotePort, string password)
		{
			if (isClient) return NetworkConnectionError.AlreadyConnectedToServer;
			NetworkConnectionError error = !isServer || remotePort != serverPort || IP != serverAddress ? NetworkConnectionError.ConnectionFailed
				: clients.Count >= maxConnections ? NetworkConnectionError.TooManyConnectedPlayers : NetworkConnectionError.NoError;
			if (error != NetworkConnectionError.NoError)
			{
				Later(() => EngineLoop.SendToAll("OnFailedToConnect", error));
				return error;
			}
			NetworkPlayer p = new NetworkPlayer(++lastPlayer, localAddress);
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

		/// <summary>
		/// The timeout is ignored: the disconnection messages go out at once in this call rather
		/// than next frame, and pending deliveries are dropped first.
		/// </summary>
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

		/// <summary>
		/// sendDisconnectionNotification is ignored: OnPlayerDisconnected and
		/// OnDisconnectedFromServer go out next frame either way.
		/// </summary>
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

		internal static void Reset()
		{
			pending.Clear();
			clients.Clear();
			isServer = isClient = false;
			serverPort = 0;
			serverAddress = null;
			localAddress = "127.0.0.1";
			lastPlayer = 0;
		}
	}
}
