// Stand-in for the rest of UnityEngine that the game uses: Camera, audio (an AudioSource plays for
// its clip's length, nothing is heard), Animator (keeps its parameters), renderers and art assets
// (blank), Application, Screen, PlayerPrefs (kept in a JSON file), JsonUtility (System.Text.Json),
// Resources (what the host registered, else an empty placeholder), SceneManager (builds the scene
// the host registered), WWW (real HTTP) and UnityEngine.UI.Image.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Holds the rest of the engine's behaviour in plain fields: nothing is drawn or heard, and
	/// preferences, JSON, assets, scenes and web requests go through .NET and what the host
	/// registers.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.tag == "MainCamera" && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		float end = -1f;
		/// <summary>How many times Play started a clip, for tests.</summary>
		public int plays;
		public bool isPlaying { get { return end >= 0 && (loop || Time.time < end); } }
		public void Play()
		{
			if (clip == null) return;
			end = Time.time + clip.length;
			plays++;
		}
		public void Stop() { end = -1f; }
	}

	/// <summary>
	/// Only keeps parameter values; no state machine or clip runs, unlike Unity's Animator.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal override Component CloneComponent() { Animator a = (Animator)base.CloneComponent(); a.parameters = new Dictionary<string, object>(); return a; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }

	public class Material : Object
	{
		public Vector2 mainTextureScale;
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxPlayer, IPhonePlayer, Android }
	public enum SystemLanguage { English, Korean, Japanese, Spanish, Thai, Unknown }

	public static class Application
	{
		static SystemLanguage? language;
		/// <summary>From the system's culture (LANG); a test may set it.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				if (language.HasValue) return language.Value;
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "es": return SystemLanguage.Spanish;
					case "th": return SystemLanguage.Thai;
					default: return SystemLanguage.English;
				}
			}
			set { language = value; }
		}
		// The game is built for Android (UNITY_ANDROID).
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool runInBackground;
		public static int targetFrameRate;
		public static string version = "1.0";
		/// <summary>Set by Quit; the host ends the program when it sees it.</summary>
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }
	public static class Screen { public static int sleepTimeout; }

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static string path;
		static Store store;

		/// <summary>The file the prefs are kept in: MAZE_PREFS, else playerprefs.json in the working folder.</summary>
		public static string Path
		{
			get { return path ?? (path = Environment.GetEnvironmentVariable("MAZE_PREFS") ?? "playerprefs.json"); }
			set { path = value; store = null; }
		}

		static Store Data
		{
			get
			{
				if (store == null)
				{
					store = File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
				}
				return store;
			}
		}

		/// <summary>
		/// Each type has its own dictionary, so one key can hold an int, a float and a string at
		/// once; Unity keeps one value per key.
		/// </summary>
		public static void SetInt(string key, int value) { Data.ints[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { Data.floats[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Data.strings[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		/// <summary>
		/// Only Save writes the file; Unity also writes the prefs when the application quits.
		/// </summary>
		public static void Save()
		{
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path, JsonSerializer.Serialize(Data));
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Public properties and dictionaries are written and read here, which Unity's JsonUtility
		/// skips, and private fields marked SerializeField are left out, which Unity includes.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json)
		{
			try { return JsonSerializer.Deserialize<T>(json, options); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
		}
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The host registers its prefabs and blank art here.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path)
		{
			Object o;
			if (!assets.TryGetValue(path, out o))
			{
				// Art the host does not build (character parts) is an empty placeholder.
				string n = path.Substring(path.LastIndexOf('/') + 1);
				// Unity's Resources.Load gives null for a path it cannot find; here a new empty
				// GameObject is made and kept under that path.
				o = assets[path] = Engine.BuildAsset(() => new GameObject(n));
			}
			return o;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;
		string failure;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			request = Fetch(url, form);
		}

		async Task<string> Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string body = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				return body;
			}
			catch (Exception e)
			{
				failure = e.Message;
				return "";
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone ? request.Result : ""; } }
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static int active = -1;
		static int pending = -1;

		/// <summary>The host registers the code that builds each scene.</summary>
		public static void Register(int index, Action build) { scenes[index] = build; }

		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadScene(int index)
		{
			// An index the host did not register throws here; Unity logs an error and loads
			// nothing.
			if (!scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " is not in the build");
			pending = index;
		}

		public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }

		internal static void Clear() { active = -1; pending = -1; }

		internal static void LoadPending()
		{
			if (pending < 0) return;
			int index = pending;
			pending = -1;
			Engine.ClearScene();
			active = index;
			HashSet<GameObject> before = new HashSet<GameObject>(Engine.objects);
			Engine.Suspend();
			try { scenes[index](); }
			finally { Engine.Unsuspend(); }
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!before.Contains(go) && go.transform.parent == null) Engine.Refresh(go);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
