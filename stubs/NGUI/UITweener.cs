// Stand-in for NGUI (stubs/NGUI): tweens and their finish callbacks. A tween runs only while
// enabled and moves its value each frame over duration of simulated time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using AnimationOrTween;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>Replaces the list's callbacks with this one.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback.Target as MonoBehaviour, callback.Method.Name));
	}

	public void Execute()
	{
		if (!target) return;
		// Only methods without parameters are found here, whereas NGUI's EventDelegate can also
		// pass parameters.
		MethodInfo mi = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (mi == null) { EngineLoop.LogError("EventDelegate: no method " + methodName); return; }
		try
		{
			mi.Invoke(target, null);
		}
		catch (TargetInvocationException e)
		{
			EngineLoop.LogException(e.InnerException);
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	private float fFactor;
	private Direction direction = Direction.Forward;

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }

	public void Play(bool bForward)
	{
		direction = bForward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start.</summary>
	public void ResetToBeginning()
	{
		fFactor = direction == Direction.Reverse ? 1f : 0f;
		OnUpdate(fFactor);
	}

	void Update()
	{
		// Unlike NGUI's UITweener, this stub has no start delay or animation curve, so the factor
		// moves linearly by Time.deltaTime over duration from the first frame.
		float fDelta = duration > 0f ? Time.deltaTime / duration : 1f;
		fFactor += fDelta * (int)direction;
		if (style == Style.Loop && fFactor > 1f) fFactor -= 1f;
		else if (style == Style.PingPong && (fFactor > 1f || fFactor < 0f))
		{
			fFactor = Mathf.Clamp01(fFactor);
			direction = direction == Direction.Forward ? Direction.Reverse : Direction.Forward;
		}
		OnUpdate(Mathf.Clamp01(fFactor));
		if (style == Style.Once && (direction == Direction.Forward ? fFactor >= 1f : fFactor <= 0f))
		{
			fFactor = Mathf.Clamp01(fFactor);
			enabled = false;
			foreach (EventDelegate ed in onFinished.ToArray()) ed.Execute();
		}
	}

	protected abstract void OnUpdate(float fValue);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float fValue) { transform.localPosition = Vector3.Lerp(from, to, fValue); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float fValue) { transform.localScale = Vector3.Lerp(from, to, fValue); }
}

/// <summary>Fades the UIWidget or UIPanel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float fValue)
	{
		float fAlpha = Mathf.Lerp(from, to, fValue);
		UIWidget uiw = GetComponent<UIWidget>();
		if (uiw) uiw.alpha = fAlpha;
		UIPanel uip = GetComponent<UIPanel>();
		if (uip) uip.alpha = fAlpha;
	}
}
