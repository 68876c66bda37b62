// Stand-in for Photon PUN, a game's server: one room on this machine. Connecting answers on a
// later frame with the callbacks PUN sends to every MonoBehaviour; Instantiate loads the prefab
// and gives it a PhotonView with its instantiation data and owner; RPC calls the [PunRPC] methods
// on that object at once for the targets here; the local player is master. The room holds the
// local player only: a test or a try adds another player (AddPlayer), drops the connection (Drop)
// or makes the next connect fail (FailNextConnect), in code or through the "PhotonMono" object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public enum DisconnectCause
{
	DisconnectByServerUserLimit, ExceptionOnConnect, DisconnectByServerTimeout, DisconnectByServerLogic,
	Exception, InvalidAuthentication, MaxCcuReached, InvalidRegion, SecurityExceptionOnConnect,
	DisconnectByClientTimeout, InternalReceiveException, AuthenticationTicketExpired
}

public enum CloudRegionCode { eu, us, asia, jp, au, usw, sa, cae, kr, @in, none }

public class ServerSettings
{
	public string AppID;
	public bool BestRegion;
	public CloudRegionCode PreferredRegion = CloudRegionCode.none;
	public void UseCloud(string appId) { AppID = appId; BestRegion = false; }
	public void UseCloudBestRegion(string appId) { AppID = appId; BestRegion = true; }
}

public class RoomOptions
{
	public int maxPlayers;
}

public class TypedLobby { }

public class PhotonPlayer
{
	public readonly int ID;
	public string NickName;
	public PhotonPlayer(int id, string nickName) { ID = id; NickName = nickName; }
}

public class Room
{
	public string name;
	public int maxPlayers;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	public int playerCount { get { return players.Count; } }
}

public class PhotonView : MonoBehaviour
{
	public int viewID;
	public int ownerId;
	public object[] instantiationData;

	public bool isSceneView { get { return ownerId == 0; } }
	public bool isMine { get { return ownerId == PhotonNetwork.player.ID || isSceneView && PhotonNetwork.isMasterClient; } }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		// AllViaServer and AllBufferedViaServer run at once here; PUN runs them only when the
		// server sends them back.
		bool here = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered
			&& (target != PhotonTargets.MasterClient || PhotonNetwork.isMasterClient);
		if (!here) return;
		object[] args = parameters ?? new object[0];
		bool found = false;
		foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
		{
			MethodInfo method = Engine.FindMethod(m.GetType(), methodName, args.Length);
			if (method == null || !method.IsDefined(typeof(PunRPC), true)) continue;
			found = true;
			Engine.Call(m, methodName, (object[])args.Clone());
		}
		if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC]");
	}
}

public static class SceneManagerHelper
{
	public static int ActiveSceneBuildIndex { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
}

/// <summary>The stand-in's own object, "PhotonMono", so that a try can reach the room by typed input.</summary>
public class PhotonHandler : MonoBehaviour
{
	public void FailNextConnect(string cause) { PhotonNetwork.FailNextConnect((DisconnectCause)Enum.Parse(typeof(DisconnectCause), cause)); }
	public void Drop() { PhotonNetwork.Drop(); }
	/// <summary>"name x z [character JSON]": another player joins and its Player/Player appears there.</summary>
	public void AddPlayer(string line)
	{
		string[] p = line.Split(new[] { ' ' }, 4);
		PhotonPlayer other = PhotonNetwork.AddPlayer(p[0]);
		Vector3 at = new Vector3(float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), 0, float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture));
		PhotonNetwork.InstantiateAs(other, "Player/Player", at, Quaternion.identity, new object[] { p[0], p.Length > 3 ? p[3] : "{}", 1 });
	}
}

public static class PhotonNetwork
{
	public static bool autoJoinLobby = true;
	public static bool autoCleanUpPlayerObjects = true;
	public static ServerSettings PhotonServerSettings = new ServerSettings();
	public static bool isMessageQueueRunning = true;
	public static float BackgroundTimeout = 60f;
	public static PhotonPlayer player { get; private set; }
	public static bool connected { get; private set; }
	public static bool connecting { get; private set; }
	public static Room room { get; private set; }
	static bool offline;
	static DisconnectCause? failNext;
	static int master, nextPlayer, nextView;
	static GameObject handler;

	static PhotonNetwork()
	{
		Engine.Resetting += Reset;
		Reset();
	}

	static void Reset()
	{
		autoJoinLobby = true; autoCleanUpPlayerObjects = true; isMessageQueueRunning = true; BackgroundTimeout = 60f;
		PhotonServerSettings = new ServerSettings();
		connected = connecting = offline = false;
		room = null; failNext = null; master = 0; nextPlayer = 1; nextView = 1;
		player = new PhotonPlayer(nextPlayer++, "");
		handler = null;
	}

	static void Later(Action a)
	{
		if (!handler)
		{
			handler = new GameObject("PhotonMono");
			handler.AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(handler);
		}
		Engine.Later(a);
	}

	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			if (value == offline) return;
			if (value && connected) { Debug.LogError("Can't start OFFLINE mode while connected"); return; }
			offline = value;
			connected = value;
			if (value) Later(() => Engine.BroadcastAll("OnConnectedToMaster"));
			else room = null;
		}
	}

	public static bool inRoom { get { return connected && room != null; } }
	public static bool isMasterClient { get { return inRoom && master == player.ID; } }
	public static PhotonPlayer[] otherPlayers
	{
		get { return room == null ? new PhotonPlayer[0] : room.players.FindAll(p => p.ID != player.ID).ToArray(); }
	}
	/// <summary>
	/// This gives Unity's Time.time; PUN gives the server's clock, which every client in the room
	/// shares.
	/// </summary>
	public static double time { get { return Time.time; } }
	// The room is on this machine: a message's round trip takes no measurable time.
	public static int GetPing() { return 0; }

	/// <summary>For tests and tries: the next connect fails with this cause.</summary>
	public static void FailNextConnect(DisconnectCause cause) { failNext = cause; }

	/// <summary>
	/// The version is ignored here; PUN keeps clients of different versions apart.
	/// </summary>
	public static bool ConnectUsingSettings(string version)
	{
		if (connected || connecting) { Debug.LogError("ConnectUsingSettings() failed. Can only connect while disconnected."); return false; }
		connecting = true;
		Later(() =>
		{
			if (!connecting) return;
			connecting = false;
			if (failNext.HasValue)
			{
				DisconnectCause cause = failNext.Value;
				failNext = null;
				Engine.BroadcastAll("OnFailedToConnectToPhoton", cause);
				return;
			}
			connected = true;
			Engine.BroadcastAll(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
		});
		return true;
	}

	public static void Disconnect()
	{
		if (!connected && !connecting) return;
		LeaveRoom();
		connected = connecting = offline = false;
		Later(() => Engine.BroadcastAll("OnDisconnectedFromPhoton"));
	}

	/// <summary>For tests and tries: the connection to the server drops.</summary>
	public static void Drop()
	{
		if (!connected) return;
		LeaveRoom();
		connected = false;
		Later(() => Engine.BroadcastAll("OnConnectionFail", DisconnectCause.DisconnectByServerTimeout));
		Later(() => Engine.BroadcastAll("OnDisconnectedFromPhoton"));
	}

	static void LeaveRoom()
	{
		if (room == null) return;
		room = null;
		foreach (PhotonView v in UnityEngine.Object.FindObjectsOfType<PhotonView>()) UnityEngine.Object.Destroy(v.gameObject);
	}

	public static bool JoinRandomRoom()
	{
		if (!connected) return false;
		if (offline) { EnterRoom(null, 1); return true; }
		// The only room on this machine closed when its last player left.
		Later(() => Engine.BroadcastAll("OnPhotonRandomJoinFailed"));
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected) return false;
		EnterRoom(roomName, roomOptions != null ? roomOptions.maxPlayers : 0);
		return true;
	}

	static void EnterRoom(string roomName, int maxPlayers)
	{
		Later(() =>
		{
			room = new Room { name = roomName ?? Guid.NewGuid().ToString(), maxPlayers = maxPlayers };
			room.players.Add(player);
			master = player.ID;
			Engine.BroadcastAll("OnCreatedRoom");
			Engine.BroadcastAll("OnJoinedRoom");
		});
	}

	/// <summary>For tests and tries: another player joins the room, as the server would tell.</summary>
	public static PhotonPlayer AddPlayer(string nickName)
	{
		PhotonPlayer p = new PhotonPlayer(nextPlayer++, nickName);
		room.players.Add(p);
		Engine.BroadcastAll("OnPhotonPlayerConnected", p);
		return p;
	}

	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!isMasterClient || room == null || !room.players.Contains(masterClientPlayer)) return false;
		// The switch and its callback happen at once here; PUN waits for the server to confirm it.
		master = masterClientPlayer.ID;
		Engine.BroadcastAll("OnMasterClientSwitched", masterClientPlayer);
		return true;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) { return Instantiate(prefabName, position, rotation, group, null); }
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		return InstantiateAs(player, prefabName, position, rotation, data);
	}

	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		if (!isMasterClient) { Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be in a room and be the Master Client."); return null; }
		return Spawn(0, prefabName, position, rotation, data);
	}

	/// <summary>Instantiates for an owner: the local player, or another one that a test or a try added.</summary>
	public static GameObject InstantiateAs(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		if (!inRoom) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
		return Spawn(owner.ID, prefabName, position, rotation, data);
	}

	static GameObject Spawn(int owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		PhotonView view = prefab != null ? prefab.GetComponent<PhotonView>() : null;
		if (view == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". It needs a PhotonView."); return null; }
		// As PUN does: the view's owner and data are set on the prefab for the copy, then taken back.
		view.ownerId = owner;
		view.instantiationData = data;
		view.viewID = nextView++;
		try { return (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation); }
		finally { view.ownerId = 0; view.instantiationData = null; view.viewID = 0; }
	}

	/// <summary>Destroys a networked object at the end of the frame, as Destroy does.</summary>
	public static void Destroy(GameObject targetGo)
	{
		if (targetGo == null) return;
		if (targetGo.GetComponent<PhotonView>() == null) { Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo.name); return; }
		// There is no owner check here, unlike PUN, which refuses unless this client owns the
		// object or is master.
		UnityEngine.Object.Destroy(targetGo);
	}
}
