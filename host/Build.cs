// Helpers that build the host's scene objects and prefabs in code (no Unity scene or prefab files).
using System;
using UnityEngine;

static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false, float cy = 0)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		b.center = new Vector3(0, cy, 0);
		return b;
	}

	public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

	public static AudioSource Audio(GameObject go, string clip = null, float length = 0.5f)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.playOnAwake = false;
		if (clip != null) a.clip = Clip(clip, length);
		return a;
	}

	public static UILabel Label(string name, Transform parent, string text = "", bool active = true)
	{
		GameObject go = Obj(name, parent, active: active);
		UILabel l = go.AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	/// <summary>Builds a prefab out of the scene and registers it under its Resources path.</summary>
	public static GameObject Prefab(string path, Action<GameObject> build)
	{
		GameObject go = Asset(path.Substring(path.LastIndexOf('/') + 1), build);
		Resources.Register(path, go);
		return go;
	}

	/// <summary>Builds a prefab that the scene refers to directly (no Resources path).</summary>
	public static GameObject Asset(string name, Action<GameObject> build)
	{
		return Engine.BuildAsset(() =>
		{
			GameObject go = new GameObject(name);
			build(go);
			return go;
		});
	}

	/// <summary>The sixteen part transforms that Skinparts fills with the character's parts.</summary>
	public static Skinparts Model(GameObject go)
	{
		Skinparts sp = go.AddComponent<Skinparts>();
		Transform body = Obj("Model", go.transform).transform;
		Func<string, Transform> part = n => Obj(n, body).transform;
		sp.Head = part("Head"); sp.Hair = part("Hair"); sp.HeadAccesories = part("HeadAccesories");
		sp.RShoulder = part("RShoulder"); sp.RElbow = part("RElbow"); sp.RWeapon = part("RWeapon");
		sp.LShoulder = part("LShoulder"); sp.LElbow = part("LElbow"); sp.LShield = part("LShield");
		sp.Chest = part("Chest"); sp.Spine = part("Spine"); sp.LowerSpine = part("LowerSpine");
		sp.RHip = part("RHip"); sp.RKnee = part("RKnee"); sp.LHip = part("LHip"); sp.LKnee = part("LKnee");
		return sp;
	}
}
