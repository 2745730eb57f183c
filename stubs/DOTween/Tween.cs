// Stand-in for DOTween's tween types (Tween, Tweener, Sequence, Ease) and the settings src chains on
// them. Plain: a tween moves a value from where it is when it starts to its end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InOutBack }

	public abstract class Tween
	{
		internal bool unscaled, killed, inSequence;
		internal float delayLeft;
		internal Ease ease = Ease.Linear;
		internal Action onComplete;
		internal UnityEngine.Object target;

		public void Kill() { killed = true; }

		// True when the tween was made on an object that has since been destroyed.
		internal bool TargetGone { get { return !(target is null) && target == null; } }

		// Spends the delay, then advances; returns the time left over once the tween has ended, or -1.
		internal float Step(float dt)
		{
			if (delayLeft > 0f)
			{
				delayLeft -= dt;
				if (delayLeft > 0f) return -1f;
				dt = -delayLeft;
				delayLeft = 0f;
			}
			return Advance(dt);
		}
		internal abstract float Advance(float dt);
	}

	public class Tweener : Tween
	{
		readonly float duration;
		readonly Func<Action<float, bool>> startup; // reads the start value; gives the setter of (eased t, ended)
		Action<float, bool> apply;
		float elapsed;

		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float, bool>> startup)
		{
			this.target = target;
			this.duration = duration;
			this.startup = startup;
		}

		internal static Tweener Float(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration)
		{
			return new Tweener(target, duration, () => { float a = get(); return (e, done) => set(done ? end : a + (end - a) * e); });
		}
		internal static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			return new Tweener(target, duration, () => { Vector3 a = get(); return (e, done) => set(done ? end : a + (end - a) * e); });
		}

		internal override float Advance(float dt)
		{
			if (apply == null) apply = startup();
			elapsed += dt;
			bool done = elapsed >= duration;
			apply(done ? 1f : Eval(ease, elapsed / duration), done);
			if (!done) return -1f;
			onComplete?.Invoke();
			return elapsed - duration;
		}

		static float Eval(Ease ease, float t)
		{
			if (ease == Ease.Linear) return t;
			const float s = 1.70158f * 1.525f; // InOutBack: backs off a little at both ends
			t *= 2f;
			if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
			t -= 2f;
			return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
		}
	}

	// Runs its tweens and callbacks one after another; each tween reads its start value when its turn
	// comes. It runs on unscaled time when it, or any tween appended to it, is set so.
	public class Sequence : Tween
	{
		readonly List<object> items = new List<object>(); // Tween or Action
		int index;

		public Sequence Append(Tween t)
		{
			t.inSequence = true;
			if (t.unscaled) unscaled = true;
			items.Add(t);
			return this;
		}
		public Sequence AppendCallback(Action callback) { items.Add(callback); return this; }

		internal override float Advance(float dt)
		{
			for (; index < items.Count; index++)
			{
				if (items[index] is Action callback) { callback(); continue; }
				var t = (Tween)items[index];
				if (t.killed || t.TargetGone) continue;
				float left = t.Step(dt);
				if (left < 0f) return -1f;
				dt = left;
			}
			onComplete?.Invoke();
			return dt;
		}
	}

	public static class TweenSettingsExtensions
	{
		// true: runs on unscaled time, so it moves while Time.timeScale is 0.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delayLeft = delay; return t; }
		// Every tween here is dropped once it completes, so there is nothing to record.
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { return t; }
		public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
	}
}
