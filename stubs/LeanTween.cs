// Stand-in for the LeanTween tweening library: alpha, move, rotate and rotateAround tweens with a
// delay and sine easing, advanced once a frame by a LeanTween behaviour on an object of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeInSine,
	easeOutSine,
}

public class LTDescr
{
	internal GameObject target;

	internal float delay, time, elapsed;

	internal LeanTweenType ease;

	// Takes the start value from the object once the delay is over, and gives the setter for the
	// eased fraction.
	internal Func<Action<float>> begin;

	internal Action<float> apply;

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
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween runner;

	public static void init(int maxSimultaneousTweens)
	{
	}

	/// <summary>Fades the renderer's material alpha.</summary>
	public static LTDescr alpha(GameObject o, float to, float time) => Add(o, time, () =>
	{
		var material = o.renderer.material;
		var from = material.color.a;
		return t => material.color.a = Mathf.Lerp(from, to, t);
	});

	public static LTDescr move(GameObject o, Vector3 to, float time) => Add(o, time, () =>
	{
		var from = o.transform.position;
		return t => o.transform.position = from * (1 - t) + to * t;
	});

	/// <summary>Turns to the given Euler angles.</summary>
	public static LTDescr rotate(GameObject o, Vector3 to, float time) => Add(o, time, () =>
	{
		Quaternion from = o.transform.localRotation, end = Quaternion.Euler(to);
		return t => o.transform.localRotation = Quaternion.Lerp(from, end, t);
	});

	public static LTDescr rotateAround(GameObject o, Vector3 axis, float degrees, float time) => Add(o, time, () =>
	{
		var from = o.transform.localRotation;
		return t => o.transform.localRotation = from * Quaternion.AngleAxis(degrees * t, axis);
	});

	static LTDescr Add(GameObject o, float time, Func<Action<float>> begin)
	{
		if (!runner)
		{
			runner = new GameObject("LeanTween").AddComponent<LeanTween>();
		}
		var tween = new LTDescr { target = o, time = time, begin = begin };
		tweens.Add(tween);
		return tween;
	}

	public virtual void Update()
	{
		foreach (var tween in tweens.ToArray())
		{
			tween.elapsed += Time.deltaTime;
			if (!tween.target)
			{
				tweens.Remove(tween);
			}
			else if (tween.elapsed > tween.delay)
			{
				tween.apply ??= tween.begin();
				var t = (tween.elapsed - tween.delay) / tween.time;
				tween.apply(t >= 1 ? 1 : Ease(tween.ease, t));
				if (t >= 1)
				{
					tweens.Remove(tween);
				}
			}
		}
	}

	static float Ease(LeanTweenType ease, float t) =>
		ease == LeanTweenType.easeInSine ? 1 - Mathf.Cos(t * Mathf.PI / 2) :
		ease == LeanTweenType.easeOutSine ? (float)Math.Sin(t * Mathf.PI / 2) : t;
}
