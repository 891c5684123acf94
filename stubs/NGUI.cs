// A small working replacement for the NGUI widgets that the scripts use, which can't be had here.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>
	/// Kept as set, so 2.5 stays 2.5; NGUI's UIProgressBar clamps value to 0..1.
	/// </summary>
	public float value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick()
	{
		UIButton button = GetComponent<UIButton>();
		if (onClick != null && (button == null || button.isEnabled))
		{
			onClick(gameObject);
		}
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

public class TweenScale : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float duration;
	float startTime;

	void Update()
	{
		transform.localScale = Vector3.Lerp(from, to, Math.Min(1, (Time.time - startTime) / duration));
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null)
		{
			tween = go.AddComponent<TweenScale>();
		}
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.startTime = Time.time;
		return tween;
	}
}
