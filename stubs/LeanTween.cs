// Stand-in for LeanTween (tweening of transforms over game time) and for the DG.Tweening
// (DOTween) namespace, which the game names in a using but does not call. Only the members the
// game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInCubic,
}

/// <summary>One running tween; setEase picks its curve.</summary>
public class LTDescr
{
	internal enum Kind { Scale, Move, MoveLocal, Rotate, RotateZ }

	internal GameObject target;
	internal Kind kind;
	internal Vector3 from, to;
	internal float time, elapsed;
	internal bool started, removed;
	internal LeanTweenType ease = LeanTweenType.linear;

	public LTDescr setEase (LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	internal float Curve (float t)
	{
		switch (ease) {
		case LeanTweenType.easeInCubic: return t * t * t;
		default: return t;
		}
	}

	internal Vector3 Read ()
	{
		Transform tr = target.transform;
		switch (kind) {
		case Kind.Scale: return tr.localScale;
		case Kind.Move: return tr.position;
		case Kind.MoveLocal: return tr.localPosition;
		default: return tr.eulerAngles;
		}
	}

	internal void Write (Vector3 v)
	{
		Transform tr = target.transform;
		switch (kind) {
		case Kind.Scale: tr.localScale = v; break;
		case Kind.Move: tr.position = v; break;
		case Kind.MoveLocal: tr.localPosition = v; break;
		case Kind.Rotate: tr.eulerAngles = v; break;
		case Kind.RotateZ:
			Vector3 e = tr.eulerAngles;
			tr.eulerAngles = new Vector3 (e.x, e.y, v.z);
			break;
		}
	}
}

/// <summary>
/// Tweens run over game time: each frame (UnityEngine.Host.OnFrame) moves them from the value
/// read on their first frame toward the target, snaps to the target at the end and drops them.
/// Rotations take the short way round. A tween whose object was destroyed is dropped.
/// </summary>
public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr> ();

	static LeanTween ()
	{
		Host.OnFrame += Tick;
	}

	public static LTDescr scale (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Kind.Scale, to, time);
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Kind.Move, to, time);
	}

	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Kind.MoveLocal, to, time);
	}

	public static LTDescr rotate (GameObject gameObject, Vector3 to, float time)
	{
		return Add (gameObject, LTDescr.Kind.Rotate, to, time);
	}

	public static LTDescr rotateZ (GameObject gameObject, float to, float time)
	{
		return Add (gameObject, LTDescr.Kind.RotateZ, new Vector3 (0f, 0f, to), time);
	}

	/// <summary>Stops every tween of that object where it is.</summary>
	public static void cancel (GameObject gameObject)
	{
		foreach (var t in tweens)
			if (ReferenceEquals (t.target, gameObject)) t.removed = true;
		tweens.RemoveAll (t => t.removed);
	}

	static LTDescr Add (GameObject gameObject, LTDescr.Kind kind, Vector3 to, float time)
	{
		if (gameObject == null) throw new ArgumentNullException ("gameObject");
		var d = new LTDescr { target = gameObject, kind = kind, to = to, time = time };
		tweens.Add (d);
		return d;
	}

	static void Tick (float deltaTime)
	{
		foreach (var t in tweens.ToArray ()) {
			if (t.removed) continue;
			if (t.target == null) {
				t.removed = true;
				continue;
			}
			if (!t.started) {
				t.started = true;
				t.from = t.Read ();
				if (t.kind == LTDescr.Kind.Rotate || t.kind == LTDescr.Kind.RotateZ)
					t.from = new Vector3 (Near (t.from.x, t.to.x), Near (t.from.y, t.to.y), Near (t.from.z, t.to.z));
			}
			t.elapsed += deltaTime;
			if (t.time <= 0f || t.elapsed >= t.time) {
				t.Write (t.to);
				t.removed = true;
				continue;
			}
			float k = t.Curve (t.elapsed / t.time);
			t.Write (t.from + (t.to - t.from) * k);
		}
		tweens.RemoveAll (t => t.removed);
	}

	/// <summary>The angle equal to 'angle' (mod 360) that lies within 180 degrees of 'target'.</summary>
	static float Near (float angle, float target)
	{
		float d = (target - angle) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return target - d;
	}
}

namespace DG.Tweening
{
	/// <summary>Empty: the game names the namespace but calls nothing in it.</summary>
	public static class DOTween
	{
	}
}
