// Stand-in for the Unity player loop: lifecycle messages by reflection (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, Instantiate, Destroy at the end
// of the frame and scene loading. One frame is one fixed step of 0.02 s; Step() runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static bool buildingAsset;
		static int suspended;
		public static int frame { get; private set; }

		/// <summary>Runs when the engine is reset, so the other stand-ins clear their state too.</summary>
		public static event Action Resetting;

		/// <summary>Clears every object, timer and coroutine: a fresh player, for tests and tries.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear();
			destroyQueue.Clear(); delayedDestroys.Clear(); later.Clear();
			frame = 0; Time.time = 0; suspended = 0;
			SceneManager.Clear();
			Physics.Clear();
			Application.quitRequested = false;
			if (Resetting != null) Resetting();
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			frame++;
			Time.time += Time.fixedDeltaTime;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
			}
			// No FixedUpdate message is sent in this stub, whereas Unity calls FixedUpdate on each
			// physics step. Coroutines waiting on WaitForFixedUpdate resume here, before
			// Physics.Step, while Unity resumes them after the physics update.
			Resume(true);
			Physics.Step();
			foreach (KeyValuePair<int, Action> a in later.ToArray())
			{
				if (a.Key <= frame) { later.Remove(a); a.Value(); }
			}
			Broadcast("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time + 1e-4f) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat < 0) invokes.Remove(i); else i.at += Math.Max(i.repeat, Time.fixedDeltaTime);
				Call(i.owner, i.method);
			}
			Resume(false);
			Broadcast("LateUpdate");
			foreach (KeyValuePair<float, Object> d in delayedDestroys.ToArray())
			{
				if (d.Key <= Time.time + 1e-4f) { delayedDestroys.Remove(d); Destroy(d.Value, 0); }
			}
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
			SceneManager.LoadPending();
		}

		/// <summary>Runs the action on the next frame, before the Update messages (how the stand-in services answer).</summary>
		public static void Later(Action action) { later.Add(new KeyValuePair<int, Action>(frame + 1, action)); }

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.live && b.started && !b.destroyed) Call(b, message);
			}
		}

		/// <summary>Sends a message to every active MonoBehaviour, as Unity and PUN do for their callbacks.</summary>
		public static void BroadcastAll(string message, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.live && !b.destroyed) Call(b, message, args);
			}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			(Type, string, int) key = (type, name, parameters);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a method by name, as Unity's messages do; an exception is logged and ends only this call.</summary>
		public static bool Call(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = FindMethod(target.GetType(), name, 0); args = new object[0]; }
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				for (int i = 0; i < args.Length; i++)
				{
					Type pt = ps[i].ParameterType;
					if (args[i] != null && !pt.IsInstanceOfType(args[i]))
					{
						args[i] = pt.IsEnum ? Enum.Parse(pt, args[i].ToString()) : Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
					}
				}
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException) { Debug.LogException(e); }
			return true;
		}

		// ---- activation ----

		internal static void Refresh(GameObject go)
		{
			if (suspended > 0 || go.asset || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				bool active = go.activeInHierarchy;
				if (active && !b.awoken)
				{
					b.awoken = true;
					behaviours.Add(b);
					Call(b, "Awake");
				}
				bool shouldLive = active && b.enabled && !b.destroyed;
				if (shouldLive != b.live)
				{
					b.live = shouldLive;
					Call(b, shouldLive ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Suspend() { suspended++; }
		internal static void Unsuspend() { suspended--; }

		/// <summary>Builds an asset (a prefab): its objects stay out of the scene and get no messages.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			buildingAsset = true;
			try { return build(); }
			finally { buildingAsset = false; }
		}

		// ---- Instantiate ----

		static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] found;
			if (serialized.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			return serialized[type] = list.ToArray();
		}

		internal static Object Clone(Object original, Transform parent, bool world, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Suspend();
			GameObject copy;
			try
			{
				copy = CloneTree(src, map);
				copy.name = src.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, false);
				if (world) { copy.transform.position = position; copy.transform.rotation = rotation; }
				foreach (object o in map.Values) Remap(o, map);
			}
			finally { suspended--; }
			Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name);
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.SetActiveQuiet(src.activeSelf);
			Transform s = src.transform, t = copy.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			map[src] = copy;
			map[s] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneComponent();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in s.children)
			{
				CloneTree(child.gameObject, map).transform.SetParent(t, false);
			}
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> refFields = new Dictionary<Type, FieldInfo[]>();

		static void Remap(object o, Dictionary<object, object> map)
		{
			if (o is Transform || o is GameObject) return;
			FieldInfo[] fields;
			if (!refFields.TryGetValue(o.GetType(), out fields))
			{
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = o.GetType(); t != null; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Type ft = f.FieldType;
						if (f.Name == "go") continue;
						if (typeof(Object).IsAssignableFrom(ft) || ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType())
							|| ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
						{
							list.Add(f);
						}
					}
				}
				fields = refFields[o.GetType()] = list.ToArray();
			}
			foreach (FieldInfo f in fields)
			{
				object v = f.GetValue(o), m;
				if (v == null) continue;
				if (v is Array)
				{
					Array a = (Array)((Array)v).Clone();
					for (int i = 0; i < a.Length; i++)
					{
						if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out m)) a.SetValue(m, i);
					}
					f.SetValue(o, a);
				}
				else if (v is IList)
				{
					IList l = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in (IList)v) l.Add(e != null && map.TryGetValue(e, out m) ? m : e);
					f.SetValue(o, l);
				}
				else if (map.TryGetValue(v, out m)) f.SetValue(o, m);
			}
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			// Destroying an asset is silently ignored here. Unity also refuses it, but logs an
			// error that destroying assets is not permitted.
			if (go != null && go.asset) return;
			if (t > 0) { delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); return; }
			if (obj.destroyPending) return;
			obj.destroyPending = true;
			destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
			}
			else
			{
				Component c = (Component)obj;
				EndComponent(c);
				c.gameObject.components.Remove(c);
				Transform.hierarchy++;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) EndComponent(c);
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.live) { b.live = false; Call(b, "OnDisable"); }
				if (b.awoken) Call(b, "OnDestroy");
			}
			c.destroyed = true;
			if (c is Collider) Physics.dirty.Add((Collider)c);
		}

		/// <summary>Drops the scene's objects but those kept by DontDestroyOnLoad, before a scene loads.</summary>
		internal static void ClearScene()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
			}
		}

		// ---- coroutines ----

		internal static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				// Unity times WaitForSecondsRealtime on the real clock, but this stub measures it
				// on Time.time, which only grows by 0.02 s per Step. For example, a wait of 0.05 s
				// ends on the third later frame.
				if (y is WaitForSecondsRealtime) ((WaitForSecondsRealtime)y).until = Time.time + ((WaitForSecondsRealtime)y).seconds;
				c.wait = y;
				c.waitFrame = frame;
				return;
			}
			c.done = true;
		}

		static void Resume(bool fixedPhase)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.waitFrame >= frame) continue;
				object w = c.wait;
				bool ready;
				if (w is WaitForFixedUpdate) ready = fixedPhase;
				else if (fixedPhase) ready = false;
				else if (w is WaitForSecondsRealtime) ready = ((WaitForSecondsRealtime)w).until <= Time.time + 1e-4f;
				else if (w is WWW) ready = ((WWW)w).isDone;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else ready = true;
				if (ready) Advance(c);
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is always 0.02 s here, the same as fixedDeltaTime. In Unity it is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime { get { return fixedDeltaTime; } }
		/// <summary>
		/// The fixed step cannot be changed here, while Unity lets fixedDeltaTime be set; 0.02 s is
		/// only its default.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public class YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public static class Debug
	{
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		static void Write(string s) { Console.Error.WriteLine(s); }
	}
}
