// Stand-ins for the mobile services, plain: AdMob (GoogleMobileAd), Unity Ads
// (UnityEngine.Advertisements), Google Analytics (SA.Analytics.Google.Manager, keeps the hits),
// Google Play sign-in (UM_GameServiceManager), Facebook (Facebook.Unity.FB) and
// SA.Common.Pattern.Singleton<T>. Sign-in takes this machine's user: the name from MAZE_USER_NAME
// and the id from MAZE_USER_ID, else the OS user name for both. Ads are ready once loaded and report
// a finished, closed ad; a test or a try can make the next Unity ad skipped or failed
// (Advertisement.NextResult, or "UnityAds NextResult Skipped" typed to the host).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static T instance;
		static Singleton() { Engine.Resetting += () => instance = null; }
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

static class LocalUser
{
	public static string Name { get { return Environment.GetEnvironmentVariable("MAZE_USER_NAME") ?? Environment.UserName; } }
	public static string Id { get { return Environment.GetEnvironmentVariable("MAZE_USER_ID") ?? Environment.UserName; } }
}

public class UM_Player
{
	public string Name { get; internal set; }
	public string PlayerId { get; internal set; }
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected;
	static UM_GameServiceManager() { Engine.Resetting += () => OnPlayerConnected = null; }

	public bool IsConnected { get; private set; }
	public UM_Player Player { get; private set; }

	/// <summary>Signs this machine's user in.</summary>
	public void Connect()
	{
		if (IsConnected) return;
		Player = new UM_Player { Name = LocalUser.Name, PlayerId = LocalUser.Id };
		IsConnected = true;
		if (OnPlayerConnected != null) OnPlayerConnected();
	}

	public void Disconnect() { IsConnected = false; }
}

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string RawResult { get; }
		string Error { get; }
	}

	class Result : IResult
	{
		public string RawResult { get; set; }
		public string Error { get; set; }
	}

	public static class FB
	{
		static FB() { Engine.Resetting += () => IsLoggedIn = false; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity) { Engine.Later(onInitComplete); }

		/// <summary>Logs this machine's user in.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<IResult> callback)
		{
			Engine.Later(() =>
			{
				IsLoggedIn = true;
				string granted = string.Join(",", permissions);
				callback(new Result { RawResult = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string> { { "user_id", LocalUser.Id }, { "granted_permissions", granted } }) });
			});
		}

		public static void API(string query, HttpMethod method, Action<IResult> callback)
		{
			Engine.Later(() =>
			{
				if (!IsLoggedIn || query != "/me") { callback(new Result { RawResult = "", Error = "unsupported request " + query }); return; }
				callback(new Result { RawResult = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, string> { { "name", LocalUser.Name }, { "id", LocalUser.Id } }) });
			});
		}

		public static void LogOut() { IsLoggedIn = false; }
	}
}

namespace SA.Android.Facebook
{
	// The game names this namespace; nothing in it is used.
	public static class FacebookNamespace { }
}

namespace Google
{
	// The game names this namespace; nothing in it is used.
	public static class GoogleNamespace { }
}

namespace SA.Analytics.Google
{
	public class AnalyticsClient
	{
		public readonly List<string> ScreenHits = new List<string>();
		public void SendScreenHit(string screenName) { ScreenHits.Add(screenName); }
	}

	public static class Manager
	{
		static Manager() { Engine.Resetting += () => { Client = new AnalyticsClient(); TrackingId = null; }; }
		public static string TrackingId { get; private set; }
		public static AnalyticsClient Client { get; private set; } = new AnalyticsClient();
		public static void SetTrackingId(string trackingId) { TrackingId = trackingId; }
	}
}

public static class GoogleMobileAd
{
	public static event Action OnInterstitialClosed;
	static GoogleMobileAd() { Engine.Resetting += () => { OnInterstitialClosed = null; IsInterstitialReady = false; InterstitialsShown = 0; }; }
	public static bool IsInterstitialReady { get; private set; }
	public static int InterstitialsShown { get; private set; }
	public static void Init() { }
	public static void LoadInterstitialAd() { IsInterstitialReady = true; }
	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady) return;
		IsInterstitialReady = false;
		InterstitialsShown++;
		Engine.Later(() => { if (OnInterstitialClosed != null) OnInterstitialClosed(); });
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>The "UnityAds" object, so that a try can set the next ad's result by typed input.</summary>
	public class AdsHandler : MonoBehaviour
	{
		public void NextResult(string result) { Advertisement.NextResult = (ShowResult)Enum.Parse(typeof(ShowResult), result); }
	}

	public static class Advertisement
	{
		static bool initialized;
		static Advertisement() { Engine.Resetting += () => { initialized = false; isShowing = false; NextResult = null; }; }
		/// <summary>For tests and tries: how the next ad ends (else it is watched to the end).</summary>
		public static ShowResult? NextResult;
		public static bool isShowing { get; private set; }

		public static void Initialize(string gameId)
		{
			if (initialized) return;
			initialized = true;
			GameObject handler = new GameObject("UnityAds");
			handler.AddComponent<AdsHandler>();
			Object.DontDestroyOnLoad(handler);
		}

		public static bool IsReady() { return initialized && !isShowing; }

		public static void Show(string placementId, ShowOptions options)
		{
			if (!IsReady()) return;
			isShowing = true;
			Engine.Later(() =>
			{
				isShowing = false;
				ShowResult r = NextResult ?? ShowResult.Finished;
				NextResult = null;
				if (options != null && options.resultCallback != null) options.resultCallback(r);
			});
		}
	}
}
