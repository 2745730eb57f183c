// Stand-in for DOTween's DOTweenAnimation component: one tween set up on the object (by the scene or
// host) that DORestart plays again from its start.
using UnityEngine;

namespace DG.Tweening
{
	public enum DOTweenAnimationType { LocalMove, Scale }

	public class DOTweenAnimation : MonoBehaviour
	{
		public DOTweenAnimationType animationType = DOTweenAnimationType.LocalMove;
		public Vector3 endValueV3;
		public float duration = 1f;
		public bool isIndependentUpdate;

		Tween tween;
		bool hasStart;
		Vector3 startValue; // the value before the first DORestart

		Vector3 Value
		{
			get { return animationType == DOTweenAnimationType.LocalMove ? transform.localPosition : transform.localScale; }
			set
			{
				if (animationType == DOTweenAnimationType.LocalMove) transform.localPosition = value;
				else transform.localScale = value;
			}
		}

		public void DORestart()
		{
			if (tween != null) tween.Kill();
			if (!hasStart) { startValue = Value; hasStart = true; }
			Value = startValue;
			Tweener t = animationType == DOTweenAnimationType.LocalMove ? transform.DOLocalMove(endValueV3, duration) : transform.DOScale(endValueV3, duration);
			tween = t.SetUpdate(isIndependentUpdate);
		}
	}
}
