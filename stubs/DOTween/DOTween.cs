// Stand-in for DOTween's DOTween class (running tweens each frame, To, Sequence) and the Transform
// shortcuts src calls (DOMove, DOMoveX, DOMoveY, DOLocalMove, DOLocalMoveX, DOScale, DOPath).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum PathType { CatmullRom }
	public enum PathMode { TopDown2D }

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();

		static DOTween()
		{
			Engine.Tweens += Update;
			Engine.Unloaded += active.Clear;
		}

		internal static T Add<T>(T t) where T : Tween { active.Add(t); return t; }

		public static Sequence Sequence() { return Add(new Sequence()); }
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return Add(Tweener.Float(null, getter, setter, endValue, duration));
		}

		// Once a frame: advances every running tween; one that ends (on its exact end value) runs its
		// OnComplete and is dropped, and so is one whose target was destroyed.
		static void Update()
		{
			foreach (Tween t in active.ToArray())
			{
				try
				{
					if (t.inSequence || t.killed || t.TargetGone || t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime) >= 0f)
						active.Remove(t);
				}
				catch (Exception e) { Debug.LogError(e); active.Remove(t); }
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
		{
			return DOTween.Add(Tweener.Vector(t, () => t.position, v => t.position = v, endValue, duration));
		}
		public static Tweener DOMoveX(this Transform t, float endValue, float duration)
		{
			return DOTween.Add(Tweener.Float(t, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, endValue, duration));
		}
		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return DOTween.Add(Tweener.Float(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration));
		}
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
		{
			return DOTween.Add(Tweener.Vector(t, () => t.localPosition, v => t.localPosition = v, endValue, duration));
		}
		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
		{
			return DOTween.Add(Tweener.Float(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration));
		}
		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return DOTween.Add(Tweener.Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration));
		}

		// Moves the world position from where it starts through the points, at an even speed along
		// straight segments (every path type is drawn straight here; the mode, resolution and gizmo
		// colour change nothing).
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor)
		{
			return DOTween.Add(new Tweener(t, duration, () =>
			{
				var points = new List<Vector3> { t.position };
				points.AddRange(path);
				float total = 0f;
				for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
				return (e, done) =>
				{
					if (done || total <= 0f) { t.position = points[points.Count - 1]; return; }
					float d = e * total;
					int i = 1;
					for (; i < points.Count - 1; i++)
					{
						float len = Vector3.Distance(points[i - 1], points[i]);
						if (d <= len) break;
						d -= len;
					}
					float seg = Vector3.Distance(points[i - 1], points[i]);
					t.position = points[i - 1] + (points[i] - points[i - 1]) * (seg > 0f ? d / seg : 1f);
				};
			}));
		}
	}
}
