// Stand-in for Spine's SkeletonAnimation (not the runtime; lets the game's scripts run).
// Keeps which animation each track plays; nothing is drawn or animated.
using System.Collections.Generic;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public float timeScale = 1f;
	public Spine.AnimationState state = new Spine.AnimationState();

	// Each skeleton gets its own state, so a copy does not share its prefab's.
	void Awake() { Reset(); }

	// The animation playing on track 0.
	public string AnimationName { get { return state.Current(0); } }

	public void Reset() { state = new Spine.AnimationState(); }
}

namespace Spine
{
	public class AnimationState
	{
		readonly Dictionary<int, string> tracks = new Dictionary<int, string>();
		internal string Current(int track) { return tracks.TryGetValue(track, out var name) ? name : null; }
		public void SetAnimation(int trackIndex, string animationName, bool loop) { tracks[trackIndex] = animationName; }
	}
}
