/*
 * Handles sign-in and the Photon connection. Start picks a login path from the saved LoginType.
 * Each path (guest, Google game service, Facebook) loads per-account keys through PrefsManager,
 * resolves the player name, enables the manager objects, and sets Login and ConnectInUpdate. While
 * those flags are set and Photon is not connected, Update goes offline, reloads scene 0, or calls
 * ServerSelect, depending on state. ServerSelect configures the region and connects; the Photon
 * callbacks then join a random room or create one, and OnJoinedRoom marks the session Connected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AvoEx;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;
using Facebook.Unity;
using Google;
using ANMiniJSON;
using System;
using System.Text;
using SA.Android.Facebook;

public class ServerManager : MonoBehaviour
{

    /// <summary>
    /// Combined with the active scene build index into the Photon game version string; Photon keeps
    /// clients with different version strings apart.
    /// </summary>
    public byte Version = 1;
    /// <summary>
    /// Passed as the application id to UseCloud and UseCloudBestRegion in ServerSelect.
    /// </summary>
    private string ConnectCode = "YOUR_PHOTON_APP_ID";

    public GameObject GameM, CharM, GoldM;

    public GameObject LoginPanel, LoginTPanel;
    public GameObject NickName;

    /// <summary>
    /// ConnectInUpdate gates Update's connect attempts: ServerSelect clears it, and a login or
    /// OnJoinedRoom sets it again. LoginG marks a Google login that is waiting for the service to
    /// connect.
    /// </summary>
    public bool ConnectInUpdate, Login, LoginG;

    /// <summary>
    /// Connected is set once a room has been joined, so a later disconnect makes Update reload
    /// scene 0 instead of reconnecting. offline is set on certain connection failures.
    /// </summary>
    private bool Connected, offline;

    /// <summary>
    /// Localized region label, handed to GameManager when a room is joined.
    /// </summary>
    private string Servername;

    //Server 0 Multi
    //Server 1 NA
    //Server 2 EU
    //Server 3 JP
    //Server 4 ASIA
    //Server 5 AU
    //Server 6 CAE
    //Server 7 SA
    //Server 8 USW

    void Start()
    {
        // With lobby auto-join off, OnConnectedToMaster starts room matching directly; auto
        // cleanup makes Photon remove a leaving player's networked objects.
        PhotonNetwork.autoJoinLobby = false;
        PhotonNetwork.autoCleanUpPlayerObjects = true;
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Saved values 0 and 3 both take the guest path, 1 is Google and 2 is Facebook; any other
        // value starts no login. The default of 0 means a first run signs in as a guest.
        int i = PlayerPrefs.GetInt("LoginType", 0);
        if (i == 0) { ViewManager.VM.inLogin(); LoginImsi(); }
        else if (i == 1) { ViewManager.VM.inLogin(); LoginGoogle(); }
        else if (i == 2) { ViewManager.VM.inLogin(); LoginFacebook(); }
        else if (i == 3) { ViewManager.VM.inLogin(); LoginImsi(); }
    }

    /// <summary>
    /// Hides the in-progress panel that LoginGoogle and LoginFacebook show.
    /// </summary>
    void dimiss()
    {
        LoginTPanel.SetActive(false);
    }

    public void invokeLoginPanel()
    {
        Invoke("dimiss", 8);
    }

    public void LoginGoogle()
    {
        LoginTPanel.SetActive(true);
        // If the service is already connected, login finishes at once; otherwise the event handler
        // is hooked and LoginG makes Update keep calling Connect.
        if (Singleton<UM_GameServiceManager>.Instance.IsConnected)
        {
            OnPlayerConnected();
        }
        else
        {
            UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
            LoginG = true;
        }
    }

    public void LoginFacebook()
    {
        LoginTPanel.SetActive(true);
        // When already logged in, only the profile is fetched; otherwise the SDK is initialised
        // and OnInitComplete asks for login with public_profile.
        if (FB.IsLoggedIn)
        {
            FB.API("/me", HttpMethod.GET, this.HandleResult2);
        }
        else
        {
            FB.Init(this.OnInitComplete, this.OnHideUnity);
        }
    }

    private void OnInitComplete()
    {
        List<string> perms = new List<string>();
        perms.Add("public_profile");
        FB.LogInWithReadPermissions(perms, this.HandleResult);
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    /// <summary>
    /// Login callback: a null or empty result, or a failed login, ends here and leaves the panel up
    /// until dismissed.
    /// </summary>
    protected void HandleResult(IResult result)
    {
        if (result == null)
        {
            return;
        }

        if (!String.IsNullOrEmpty(result.RawResult))
        {
            if (FB.IsLoggedIn)
            {
                FB.API("/me", HttpMethod.GET, this.HandleResult2);
            }
        }
    }
    /// <summary>
    /// Parses the /me JSON. The id becomes the account key, and the Facebook name is used unless a
    /// nickname is saved under id + "Nick". It also records LoginType 2, so the next Start takes
    /// this path again.
    /// </summary>
    protected void HandleResult2(IResult result)
    {
        if (result == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(result.Error) && !string.IsNullOrEmpty(result.RawResult))
        {
            IDictionary dict = Json.Deserialize(result.RawResult) as IDictionary;
            if (dict == null) { return; }
            var Name = Convert.ToString(dict["name"]);
            var Ids = Convert.ToString(dict["id"]);
            PlayerPrefs.SetInt("LoginType", 2);
            PrefsManager.PM.LoadPrefsFB(Ids);
            GameM.SetActive(true);
            // "none" is the default returned when no nickname has been saved.
            if (EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none").Equals("none"))
            {
                PrefsManager.PlayerName = Name;
            }
            else
            {
                PrefsManager.PlayerName = EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none");
            }
            CharM.SetActive(true);
            GoldM.SetActive(true);
            ConnectInUpdate = true;
            Login = true;
            LoginPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Guest login. The first run creates "P" plus Random.Range(10000, 99999), whose integer form
    /// excludes the upper bound and so gives 10000 to 99998. The id is stored encrypted and reused
    /// later. With no saved nickname, the nickname panel is shown and the id serves as the name.
    /// </summary>
    public void LoginImsi()
    {
        if (EncryptPrefs.GetString("Imsi", "none").Equals("none"))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("P");
            sb.Append(UnityEngine.Random.Range(10000, 99999));
            EncryptPrefs.SetString("Imsi", sb.ToString());
            EncryptPrefs.Save();
        }
        PrefsManager.PM.LoadPrefsImsi(EncryptPrefs.GetString("Imsi"));
        GameM.SetActive(true);
        if (EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none").Equals("none"))
        {
            NickName.SetActive(true);
            PrefsManager.PlayerName = EncryptPrefs.GetString("Imsi", "none");
        }
        else
        {
            PrefsManager.PlayerName = EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none");
        }
        CharM.SetActive(true);
        GoldM.SetActive(true);
        ConnectInUpdate = true;
        Login = true;
        LoginPanel.SetActive(false);
    }

    /// <summary>
    /// Google path: stores LoginType 1 and uses the Google player name unless a nickname is saved.
    /// Setting Login stops Update's LoginG retry branch.
    /// </summary>
    private void OnPlayerConnected()
    {
        PlayerPrefs.SetInt("LoginType", 1);
        PrefsManager.PM.LoadPrefsGoogle();
        GameM.SetActive(true);
        if (EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none").Equals("none"))
        {
            PrefsManager.PlayerName = Singleton<UM_GameServiceManager>.Instance.Player.Name;
        }
        else
        {
            PrefsManager.PlayerName = EncryptPrefs.GetString(PrefsManager.PrefsKey + "Nick", "none");
        }
        CharM.SetActive(true);
        GoldM.SetActive(true);
        ConnectInUpdate = true;
        Login = true;
        LoginPanel.SetActive(false);
    }

    /// <summary>
    /// ConnectInUpdate is cleared first so that Update starts no reconnect while quitting.
    /// </summary>
    public void GameQuit()
    {
        ConnectInUpdate = false;
        if (PhotonNetwork.connected || PhotonNetwork.connecting)
        {
            PhotonNetwork.Disconnect();
        }
        Application.Quit();

    }

    /// <summary>
    /// In the first branch, offline forces offline mode; a previously joined session that has lost
    /// its connection reloads scene 0; otherwise the saved server choice (default 0) is connected.
    /// </summary>
    public virtual void Update()
    {
        if (Login && ConnectInUpdate && !PhotonNetwork.connected)
        {
            if (offline)
            {
                PhotonNetwork.offlineMode = true;
            }
            else if (Connected)
            {
                SceneManager.LoadScene(0);
            }
            else
            {
                ServerSelect(PlayerPrefs.GetInt("ServerSelect", 0));
            }
        }
        else if (LoginG && !Login)
        {
            if (Singleton<UM_GameServiceManager>.Instance.IsConnected)
            {
                OnPlayerConnected();
            }
            else
            {
                Singleton<UM_GameServiceManager>.Instance.Connect();
            }
        }

    }

    /// <summary>
    /// Saves the choice, clears any maze, and disconnects. Index 0 uses the best region and 1 to 8
    /// use the fixed regions listed above; any other index leaves the settings and Servername
    /// unchanged. It then shows a localized alert and connects.
    /// </summary>
    public void ServerSelect(int i)
    {
        PlayerPrefs.SetInt("ServerSelect", i);
        offline = false;
        if (GameManager.GM != null && GameManager.GM.MM != null) { GameManager.GM.MM.ClearMaze(); }
        ConnectInUpdate = false;
        ViewManager.VM.inLogin();
        if (PhotonNetwork.connected || PhotonNetwork.connecting)
        {
            PhotonNetwork.Disconnect();
        }
        if (i == 0)
        {
            // The settings object is changed and then assigned back to PhotonNetwork.
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloudBestRegion(ConnectCode);
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server0");
        }
        else if (i == 1)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.us;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server1");
        }
        else if (i == 2)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.eu;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server2");
        }
        else if (i == 3)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.jp;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server3");
        }
        else if (i == 4)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.asia;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server4");
        }
        else if (i == 5)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.au;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server5");
        }
        else if (i == 6)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.cae;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server6");
        }
        else if (i == 7)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.sa;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server7");
        }
        else if (i == 8)
        {
            ServerSettings q = PhotonNetwork.PhotonServerSettings;
            q.UseCloud(ConnectCode);
            q.PreferredRegion = CloudRegionCode.usw;
            PhotonNetwork.PhotonServerSettings = q;
            Servername = LangManager.LM.getLang("Server8");
        }
        StringBuilder sbd = new StringBuilder();
        sbd.Append(Servername);
        sbd.Append(LangManager.LM.getLang("Connecting"));
        ViewManager.VM.AlertText.addText(sbd.ToString(), 3f);
        // For example, Version 1 in scene 2 gives "1.2".
        PhotonNetwork.ConnectUsingSettings(Version + "." + SceneManagerHelper.ActiveSceneBuildIndex);
    }

    public virtual void OnConnectedToMaster()
    {
        // Room matching starts here because lobby auto-join is off.
        PhotonNetwork.JoinRandomRoom();
    }

    public virtual void OnJoinedLobby()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    /// <summary>
    /// No open room was found, so an unnamed room for up to 24 players is created, and the server
    /// assigns its name.
    /// </summary>
    public virtual void OnPhotonRandomJoinFailed()
    {
        RoomOptions r = new RoomOptions();
        r.maxPlayers = 24;
        PhotonNetwork.CreateRoom(null, r, null);
    }

    /// <summary>
    /// Only these two causes switch to offline mode, and the player-limit case also shows an alert
    /// for 10 seconds; other causes change no flags.
    /// </summary>
    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        if (cause == DisconnectCause.ExceptionOnConnect)
        {
            offline = true;
            PhotonNetwork.offlineMode = true;
        }
        else if (cause == DisconnectCause.MaxCcuReached)
        {
            ViewManager.VM.AlertText2.addText(LangManager.LM.getLang("offline"), 10);
            offline = true;
            PhotonNetwork.offlineMode = true;
        }
    }

    /// <summary>
    /// Re-enabling ConnectInUpdate together with Connected means a later drop reaches Update's
    /// scene-reload branch.
    /// </summary>
    public void OnJoinedRoom()
    {
        GameManager.GM.servername = this.Servername;
        ConnectInUpdate = true;
        ViewManager.VM.inMenu();
        Connected = true;
    }
}
