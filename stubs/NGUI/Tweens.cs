// Stand-in for NGUI's UITweener and the two tweens the game uses, TweenAlpha and TweenScale. A tween
// plays while enabled (from its Update), then disables itself and runs onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear }
	public enum Style { Once }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Math.Clamp(factor + step, 0f, 1f);
		OnUpdate(factor);
		if (factor == 1f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play()
	{
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = 0f;
		OnUpdate(factor);
	}

	// factor: 0 at the start, 1 at the end (Method.Linear).
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	// Drives the UIPanel's alpha on this object, else the UIWidget's.
	protected override void OnUpdate(float f)
	{
		float a = f >= 1f ? to : from + (to - from) * f;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) { panel.alpha = a; return; }
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = a;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = f >= 1f ? to : Vector3.Lerp(from, to, f);
	}
}
