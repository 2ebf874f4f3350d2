// Stand-in for LTDescr of the LeanTween plug-in: one running tween, configured by chained calls.
// LeanTween advances it each frame (see LeanTween.cs).
using System;
using UnityEngine;

public class LTDescr
{
	private static int nextId;

	public int id;

	internal GameObject owner;
	internal bool hasOwner;
	internal float time;
	internal float delay;
	internal float passed;
	internal bool started;
	internal bool paused;
	internal bool removed;
	internal bool fromSet;
	internal bool orientToPath;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Vector3 from;
	internal Vector3 to;
	internal Vector3[] path;
	internal Func<Vector3> getStart;
	internal Action<Vector3> apply;
	internal Action onComplete;

	internal LTDescr(GameObject owner, float time)
	{
		id = ++nextId;
		this.owner = owner;
		hasOwner = (object)owner != null;
		this.time = time;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase(LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	public LTDescr setFrom(float from)
	{
		this.from = new Vector3(from, from, from);
		fromSet = true;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>
	/// orientToPath is only stored and nothing here reads it, so a path tween never turns the
	/// object, unlike LeanTween, which faces it along the path.
	/// </summary>
	public LTDescr setOrientToPath(bool orientToPath)
	{
		this.orientToPath = orientToPath;
		return this;
	}

	// Applies the value at eased progress e (0..1).
	internal void Apply(float e)
	{
		if (apply == null)
			return;
		if (path != null)
			apply(PointOnPath(e));
		else if (e >= 1f)
			apply(to);
		else
			apply(new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e));
	}

	// Straight segments between the points, walked at even speed over their total length.
	private Vector3 PointOnPath(float e)
	{
		if (e >= 1f || path.Length == 1)
			return path[path.Length - 1];
		float total = 0f;
		for (int i = 1; i < path.Length; i++)
			total += Distance(path[i - 1], path[i]);
		float left = total * Math.Max(e, 0f);
		for (int i = 1; i < path.Length; i++)
		{
			float len = Distance(path[i - 1], path[i]);
			if (left <= len && len > 0f)
			{
				float k = left / len;
				Vector3 a = path[i - 1];
				Vector3 b = path[i];
				return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
			}
			left -= len;
		}
		return path[path.Length - 1];
	}

	private static float Distance(Vector3 a, Vector3 b)
	{
		float dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
		return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
	}
}
