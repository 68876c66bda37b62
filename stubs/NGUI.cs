// Stand-in for NGUI (UILabel, UITextList, UISlider, UITexture, NGUITools) and 2D Toolkit
// (tk2dTextMesh, tk2dSpriteFromTexture): widgets that hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	[SerializeField] string mText = "";
	public float alpha = 1f;
	public bool multiLine = true;

	/// <summary>Raised each time a label gets a new text, or any text while it is faded out (the host prints it).</summary>
	public static event Action<UILabel> TextChanged;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == mText && alpha > 0) return;
			mText = value ?? "";
			if (TextChanged != null) TextChanged(this);
		}
	}
}

public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 50;
	public readonly List<string> lines = new List<string>();

	public void Add(string text)
	{
		lines.Add(text);
		if (lines.Count > paragraphHistory) lines.RemoveAt(0);
		if (textLabel != null) textLabel.text = string.Join("\n", lines);
	}
}

public class UISlider : MonoBehaviour
{
	float mValue;
	/// <summary>Called with the new value when the slider moves.</summary>
	public Action<float> onChange;
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (onChange != null) onChange(v);
		}
	}
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public float fillAmount = 1f;
}

public static class NGUITools
{
	public static bool GetActive(this GameObject go) { return go && go.activeInHierarchy; }

	/// <summary>Takes the children out of the hierarchy at once and destroys them.</summary>
	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string mText = "";
	public string text { get { return mText; } set { mText = value; } }
}

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;
	public int builds;
	public void ForceBuild() { builds++; }
}
