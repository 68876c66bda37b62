/*
 * Builds per-account storage key names by appending fixed suffixes to an account id, and keeps
 * them in static strings that other code reads, such as ServerManager's nickname lookup. After
 * sign-in, one of three loaders is called. The guest and Facebook loaders take the id as an
 * argument; the Google loader reads it from the game-service player. Awake publishes the instance
 * in PM so login code can reach the loaders. For example, id "P12345" gives PrefsGold "P12345Gold"
 * and PrefsCL "P12345CharacterList". The initial values apply only until a loader runs.
 */
using UnityEngine;
using AvoEx;
using SA.Common.Pattern;
using System.Text;

public class PrefsManager : MonoBehaviour {

    public static PrefsManager PM;

    /// <summary>
    /// PrefsKey holds the bare account id; ServerManager appends "Nick" to it to find a saved
    /// nickname.
    /// </summary>
    public static string PrefsKey = "?";
    public static string PrefsGold = "?1Gold";
    public static string PrefsLv = "?1Lv";
    public static string Prefsex = "?1ex";
    public static string PrefsCL = "?1CharacterList";
    /// <summary>
    /// ServerManager sets this after login, either to the saved nickname or to the name from the
    /// login source.
    /// </summary>
    public static string PlayerName = "X";

    /// <summary>
    /// Called by ServerManager.LoginImsi with the stored guest id.
    /// </summary>
    public void LoadPrefsImsi(string s)
    {
        PrefsKey = s;
        StringBuilder sb = new StringBuilder();
        sb.Append(s);
        sb.Append("Gold");
        PrefsGold = sb.ToString();
        StringBuilder sb1 = new StringBuilder();
        sb1.Append(s);
        sb1.Append("Lv");
        PrefsLv = sb1.ToString();
        StringBuilder sb2 = new StringBuilder();
        sb2.Append(s);
        sb2.Append("ex");
        Prefsex = sb2.ToString();
        StringBuilder sb3 = new StringBuilder();
        sb3.Append(s);
        sb3.Append("CharacterList");
        PrefsCL = sb3.ToString();
    }

    /// <summary>
    /// Uses the same key scheme, called with the Facebook user id once the profile request
    /// succeeds.
    /// </summary>
    public void LoadPrefsFB(string s)
    {
        PrefsKey = s;
        StringBuilder sb = new StringBuilder();
        sb.Append(s);
        sb.Append("Gold");
        PrefsGold = sb.ToString();
        StringBuilder sb1 = new StringBuilder();
        sb1.Append(s);
        sb1.Append("Lv");
        PrefsLv = sb1.ToString();
        StringBuilder sb2 = new StringBuilder();
        sb2.Append(s);
        sb2.Append("ex");
        Prefsex = sb2.ToString();
        StringBuilder sb3 = new StringBuilder();
        sb3.Append(s);
        sb3.Append("CharacterList");
        PrefsCL = sb3.ToString();
    }

    /// <summary>
    /// Reads PlayerId from the game-service singleton for every key, so the service must already be
    /// connected; ServerManager calls this only from OnPlayerConnected.
    /// </summary>
    public void LoadPrefsGoogle()
    {
        PrefsKey = Singleton<UM_GameServiceManager>.Instance.Player.PlayerId;
        StringBuilder sb = new StringBuilder();
        sb.Append(Singleton<UM_GameServiceManager>.Instance.Player.PlayerId);
        sb.Append("Gold");
        PrefsGold = sb.ToString();
        StringBuilder sb1 = new StringBuilder();
        sb1.Append(Singleton<UM_GameServiceManager>.Instance.Player.PlayerId);
        sb1.Append("Lv");
        PrefsLv = sb1.ToString();
        StringBuilder sb2 = new StringBuilder();
        sb2.Append(Singleton<UM_GameServiceManager>.Instance.Player.PlayerId);
        sb2.Append("ex");
        Prefsex = sb2.ToString();
        StringBuilder sb3 = new StringBuilder();
        sb3.Append(Singleton<UM_GameServiceManager>.Instance.Player.PlayerId);
        sb3.Append("CharacterList");
        PrefsCL = sb3.ToString();
    }

    /// <summary>
    /// Set in Awake so that Start methods running in the same scene load can call loaders through
    /// PM.
    /// </summary>
    void Awake () {
        PM = this;
    }
	
	void Update () {
		
	}
}
