// Replacement for LeanTween, not the library itself: a small set of the tweens the scripts call,
// advanced by the Unity stand-in's frames (Engine.Pass).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only two easing types exist here; LeanTween's own enum has many more.
/// </summary>
public enum LeanTweenType
{
	linear,
	easeInOutCubic
}

public class LTDescr
{
	internal GameObject		obj;
	internal bool			done;
	readonly Func<Vector3>	start;
	readonly Action<Vector3> set;
	readonly float			time;
	Vector3					from, to;
	float					elapsed;
	int						loops		= 1;
	bool					pingPong, begun;
	LeanTweenType			ease;
	Action<float>			onFloat;
	Action<Vector3>			onVector;
	Action					onComplete;

	internal LTDescr(GameObject obj, Func<Vector3> start, Vector3 to, float time, Action<Vector3> set)
	{
		(this.obj, this.start, this.to, this.time, this.set) = (obj, start, to, time, set);
		Engine.EachFrame(Update);
	}

	public LTDescr setOnUpdate(Action<float> onUpdate) { onFloat = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Vector3> onUpdate, object onUpdateParam) { onVector = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setDelay(float delay) { elapsed = -delay; return this; }
	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setLoopPingPong() { pingPong = true; loops = -1; return this; }
	public LTDescr setLoopCount(int count) { loops = count; return this; }

	// шаг кадра; false - твин окончен или отменен
	bool Update(float dt)
	{
		if (done)
			return false;
		elapsed					+= dt;
		if (elapsed < 0)
			return true;
		if (!begun)
			(begun, from)		= (true, start());
		float part				= time > 0 ? Math.Min(elapsed / time, 1) : 1;
		float p					= ease == LeanTweenType.easeInOutCubic ? (part < 0.5f ? 4 * part * part * part : 1 - (float)Math.Pow(2 - 2 * part, 3) / 2) : part;
		Vector3 value			= new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
		set?.Invoke(value);
		onFloat?.Invoke(value.x);
		onVector?.Invoke(value);
		if (part < 1)
			return true;
		if (--loops != 0)
		{
			elapsed				-= time;
			if (pingPong)
				(from, to)		= (to, from);
			return true;
		}
		done					= true;
		onComplete?.Invoke();
		return false;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject obj, Func<Vector3> from, Vector3 to, float time, Action<Vector3> set = null)
	{
		tweens.RemoveAll(tween => tween.done);
		LTDescr tween			= new LTDescr(obj, from, to, time, set);
		tweens.Add(tween);
		return tween;
	}

	// остановить все твины объекта вместе с их завершением
	public static void cancel(GameObject obj)
	{
		foreach (LTDescr tween in tweens)
			if (tween.obj == obj)
				tween.done		= true;
	}

	public static LTDescr alpha(GameObject obj, float to, float time) =>
		Add(obj, () => new Vector3(obj.GetComponent<Graphic>().color.a, 0, 0), new Vector3(to, 0, 0), time, v => obj.GetComponent<Graphic>().color.a = v.x);

	public static LTDescr value(GameObject obj, float from, float to, float time) => Add(obj, () => new Vector3(from, 0, 0), new Vector3(to, 0, 0), time);
	public static LTDescr value(GameObject obj, Vector3 from, Vector3 to, float time) => Add(obj, () => from, to, time);
	public static LTDescr scale(GameObject obj, Vector3 to, float time) => Add(obj, () => obj.transform.localScale, to, time, v => obj.transform.localScale = v);

	public static LTDescr moveLocalY(GameObject obj, float to, float time) =>
		Add(obj, () => new Vector3(obj.transform.localPosition.y, 0, 0), new Vector3(to, 0, 0), time, v => obj.transform.localPosition.y = v.x);

	public static LTDescr delayedCall(float delay, Action callback) => Add(null, () => Vector3.zero, Vector3.zero, delay).setOnComplete(callback);
}
