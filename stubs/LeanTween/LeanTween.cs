// Stand-in for the LeanTween plug-in's static entry points: tweens run on the engine stand-in's
// frames (UnityEngine.Host.Tick), advanced by Time.deltaTime, eased, then completed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	private static readonly List<LTDescr> tweens = new List<LTDescr>();
	private static bool hooked;

	private static LTDescr Add(LTDescr d)
	{
		if (!hooked)
		{
			hooked = true;
			// Tweens advance on Host.Tick, after every Update of the frame, not from an Update of
			// their own as in LeanTween.
			Host.Tick += Update;
			Host.Cleared += OnCleared;
		}
		tweens.Add(d);
		return d;
	}

	private static void OnCleared()
	{
		tweens.Clear();
		Host.Tick -= Update;
		Host.Cleared -= OnCleared;
		hooked = false;
	}

	private static void Remove(LTDescr d)
	{
		d.removed = true;
		tweens.Remove(d);
	}

	private static void Update()
	{
		float dt = Time.deltaTime;
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.removed)
				continue;
			if (d.hasOwner && d.owner == null)
			{
				Remove(d);
				continue;
			}
			if (d.paused)
				continue;
			float step = dt;
			if (d.delay > 0f)
			{
				d.delay -= step;
				if (d.delay > 0f)
					continue;
				step = -d.delay;
				d.delay = 0f;
			}
			if (!d.started)
			{
				d.started = true;
				if (!d.fromSet && d.getStart != null)
					d.from = d.getStart();
			}
			d.passed += step;
			float t = d.time > 0f ? Math.Min(1f, d.passed / d.time) : 1f;
			d.Apply(Ease(d.ease, t));
			if (t >= 1f)
			{
				Remove(d);
				if (d.onComplete != null)
					d.onComplete();
			}
		}
	}

	private static float Ease(LeanTweenType ease, float t)
	{
		float u = 1f - t;
		switch (ease)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1f - u * u;
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1f - u * u * u;
			case LeanTweenType.easeOutQuint: return 1f - u * u * u * u * u;
			default: return t;
		}
	}

	private static LTDescr Tween(GameObject owner, float time, Vector3 to, Func<Vector3> getStart, Action<Vector3> apply)
	{
		LTDescr d = new LTDescr(owner, time);
		d.to = to;
		d.getStart = getStart;
		d.apply = apply;
		return Add(d);
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, to, () => t.position, v => t.position = v);
	}

	/// <summary>
	/// The points are walked as straight segments at even speed (see LTDescr.PointOnPath), unlike
	/// LeanTween, which reads them as the control points of a bezier path; the tween ends on the
	/// last point.
	/// </summary>
	public static LTDescr move(GameObject gameObject, Vector3[] path, float time)
	{
		Transform t = gameObject.transform;
		LTDescr d = Tween(gameObject, time, path[path.Length - 1], null, v => t.position = v);
		d.path = path;
		return d;
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, to, () => t.localPosition, v => t.localPosition = v);
	}

	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localPosition.x, 0f, 0f), v =>
		{
			Vector3 p = t.localPosition;
			p.x = v.x;
			t.localPosition = p;
		});
	}

	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(t.localPosition.y, 0f, 0f), v =>
		{
			Vector3 p = t.localPosition;
			p.y = v.x;
			t.localPosition = p;
		});
	}

	public static LTDescr moveX(RectTransform rectTransform, float to, float time)
	{
		return Tween(rectTransform.gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(rectTransform.anchoredPosition.x, 0f, 0f), v =>
		{
			Vector2 p = rectTransform.anchoredPosition;
			p.x = v.x;
			rectTransform.anchoredPosition = p;
		});
	}

	public static LTDescr moveY(RectTransform rectTransform, float to, float time)
	{
		return Tween(rectTransform.gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(rectTransform.anchoredPosition.y, 0f, 0f), v =>
		{
			Vector2 p = rectTransform.anchoredPosition;
			p.y = v.x;
			rectTransform.anchoredPosition = p;
		});
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Tween(gameObject, time, to, () => t.localScale, v => t.localScale = v);
	}

	public static LTDescr alpha(RectTransform rectTransform, float to, float time)
	{
		UnityEngine.UI.Graphic graphic = rectTransform.GetComponent<UnityEngine.UI.Graphic>();
		return Tween(rectTransform.gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(graphic != null ? graphic.color.a : 1f, 0f, 0f), v =>
		{
			if (graphic == null)
				return;
			Color c = graphic.color;
			c.a = v.x;
			graphic.color = c;
		});
	}

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
	{
		LTDescr d = Tween(gameObject, time, new Vector3(to, 0f, 0f), null, v => callOnUpdate(v.x));
		d.setFrom(from);
		return d;
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return delayedCall(null, delayTime, callback);
	}

	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		LTDescr d = new LTDescr(gameObject, delayTime);
		d.onComplete = callback;
		return Add(d);
	}

	public static void pause(GameObject gameObject)
	{
		foreach (LTDescr d in tweens)
			if ((object)gameObject != null && (object)d.owner == (object)gameObject)
				d.paused = true;
	}

	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr d in tweens.ToArray())
			if ((object)gameObject != null && (object)d.owner == (object)gameObject)
				Remove(d);
	}

	public static void pauseAll()
	{
		foreach (LTDescr d in tweens)
			d.paused = true;
	}

	public static void cancelAll()
	{
		foreach (LTDescr d in tweens.ToArray())
			Remove(d);
	}
}
