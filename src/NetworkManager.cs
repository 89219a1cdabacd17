/*
 * Remote control over the legacy network. The server is the game being flown: once a client has
 * connected it is RemoteControlled, and inside a level each view it opens is opened on the client
 * too. The client looks for the server on its own address, then on the others of its local
 * network, shows those views and sends back the player's choices: back to the menu, the replay and
 * its commands, the end of the remote.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkView))]
public class NetworkManager : MonoBehaviour
{
	public static NetworkManager ActiveNetworkManager;

	public int Port = 25001;
	public float SearchTime = 1f;

	[HideInInspector]
	public string ServerIP = string.Empty;
	[HideInInspector]
	public NetworkPlayer clientPlayer;

	int searchIndex;

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		ActiveNetworkManager = this;
	}

	// Server

	public void StartServer()
	{
		Network.InitializeServer(1, Port, false);
	}

	public void CloseServer()
	{
		Network.Disconnect();
		Master.RemoteControlled = false;
	}

	void OnPlayerConnected(NetworkPlayer player)
	{
		clientPlayer = player;
		Master.RemoteControlled = true;
	}

	void OnPlayerDisconnected(NetworkPlayer player)
	{
		Master.RemoteControlled = false;
	}

	public void LoadViewClient(string viewName)
	{
		networkView.RPC("LoadViewRemote", RPCMode.Others, viewName, false);
	}

	public void LoadViewImmediateClient(string viewName)
	{
		networkView.RPC("LoadViewRemote", RPCMode.Others, viewName, true);
	}

	[RPC]
	void LoadNetworkMenu()
	{
		Master.ActiveMenu = string.Empty;
		Time.timeScale = 1f;
		MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
	}

	[RPC]
	void EndRemote()
	{
		Network.CloseConnection(clientPlayer, true);
		LoadNetworkMenu();
	}

	[RPC]
	void LoadViewServer(string viewName)
	{
		MenuMaster.instance.LoadView(viewName);
	}

	[RPC]
	void ReplayCommand(string command)
	{
		MenuMaster.instance.GetView("Replay").SendMessage(command);
	}

	// Client

	public void StartClient()
	{
		ServerIP = string.Empty;
		searchIndex = 0;
		InvokeRepeating("SearchServer", 0f, SearchTime);
	}

	// one address a search: this device's own, then x.y.z.1 to x.y.z.254 of its subnet, round again
	void SearchServer()
	{
		if (Network.isClient)
			return;
		string own = Network.player.ipAddress;
		string ip = searchIndex == 0 ? own : own.Substring(0, own.LastIndexOf('.') + 1) + searchIndex;
		searchIndex = searchIndex % 254 + 1;
		Network.Connect(ip, Port);
	}

	void OnConnectedToServer()
	{
		CancelInvoke("SearchServer");
		ServerIP = Network.connections[0].ipAddress;
	}

	void OnDisconnectedFromServer()
	{
		ServerIP = string.Empty;
	}

	public void StopClient()
	{
		CancelInvoke("SearchServer");
		ServerIP = string.Empty;
		if (Network.isClient)
			Network.Disconnect();
	}

	/// <summary>
	/// The player leaves the remote: the server goes back to its menu and drops the client, which
	/// goes back to its own.
	/// </summary>
	public void EndClient()
	{
		networkView.RPC("EndRemote", RPCMode.Server);
		Master.ActiveMenu = string.Empty;
		Time.timeScale = 1f;
		Application.LoadLevel(Master.MainMenuLevelName);
	}

	[RPC]
	void LoadViewRemote(string viewName, bool immediate)
	{
		MenuMaster menu = MenuMaster.instance;
		// the view already shown, or the one the menu is fading to
		MenuView shown = menu != null ? menu.MenuViewToLoad ?? menu.ActiveMenuView : null;
		if (menu == null || (shown != null && shown.name == viewName))
			return;
		if (immediate)
			menu.LoadViewImmediate(viewName);
		else
			menu.LoadView(viewName);
	}

	public void LoadNetworkMenuServer()
	{
		networkView.RPC("LoadNetworkMenu", RPCMode.Server);
	}

	public void LoadReplayServer()
	{
		networkView.RPC("LoadViewServer", RPCMode.Server, "Replay");
	}

	public void ReplayBackServer()
	{
		networkView.RPC("ReplayCommand", RPCMode.Server, "Back");
	}

	public void ReplayRestartServer()
	{
		networkView.RPC("ReplayCommand", RPCMode.Server, "Restart");
	}

	public void ReplayPlayPauseServer()
	{
		networkView.RPC("ReplayCommand", RPCMode.Server, "PlayPause");
	}

	public void ReplayViewServer()
	{
		networkView.RPC("ReplayCommand", RPCMode.Server, "View");
	}
}
