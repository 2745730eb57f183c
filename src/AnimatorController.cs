/*
 * Switches the player's Spine skeleton on track 0 between the run, fly, jump, fall and death
 * clips, each at its own playback speed. isWalk records whether PlayWalk was the last method to
 * start a clip.
 */
using UnityEngine;
using System.Collections;

public class AnimatorController : MonoBehaviour {
	
	public GameObject 	PlayerAnimation;
	public SkeletonAnimation SkeletonAniCon;
	public bool 		isWalk = false;

	/// <summary>
	/// PlayerAnimation must be assigned before Awake, because every Play method uses the component
	/// fetched here.
	/// </summary>
	private void Awake()
	{
		SkeletonAniCon = PlayerAnimation.GetComponent<SkeletonAnimation>();
		isWalk 				= false;
	}

	public void PlayWalk()
	{
		if(GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver)
			return;
		// Checking the current name keeps repeated calls, such as one per frame, from restarting
		// the looping clip.
		if(SkeletonAniCon.AnimationName != "run")
		{
			SkeletonAniCon.timeScale = 1.73f;
			SkeletonAniCon.state.SetAnimation(0,"run",true);
			isWalk			 = 	true;
		}
	}

	/// <summary>
	/// Unlike PlayWalk, this ignores the GameOver state and leaves timeScale and isWalk as they
	/// were.
	/// </summary>
	public void reBirthPlayWalk()
	{
		if(SkeletonAniCon.AnimationName != "run")
		{
			SkeletonAniCon.state.SetAnimation(0,"run",true);
		}
	}

	public void PlayFly()
	{
		if(SkeletonAniCon.AnimationName != "fly")
		{
			SkeletonAniCon.Reset();
			SkeletonAniCon.timeScale = 1f;
			SkeletonAniCon.state.SetAnimation(0,"fly",true);
			isWalk			 = 	false;
		}
	}
	public void PlayJump()
	{
		if(SkeletonAniCon.AnimationName != "jump_up")
		{
			SkeletonAniCon.timeScale = 5f;
			SkeletonAniCon.state.SetAnimation(0,"jump_up", false);
			isWalk			 = 	false;
		}
	}
	public void PlayDown()
	{
		if(SkeletonAniCon.AnimationName != "jump_down")
		{
			SkeletonAniCon.timeScale = 4f;
			SkeletonAniCon.state.SetAnimation(0,"jump_down", false);
			isWalk			 = 	false;
		}
	}

	public void PlayDied()
	{
		if(SkeletonAniCon.AnimationName != "die")
		{
			SkeletonAniCon.timeScale = 1f;
			SkeletonAniCon.state.SetAnimation(0,"die", false);
			isWalk			 = 	false;
		}
	}

	/// <summary>
	/// Lets the death clip play for 0.2 s, then freezes it by setting timeScale to 0.
	/// </summary>
	IEnumerator DieAniStop()
	{
		yield return new WaitForSeconds(0.2f);
		SkeletonAniCon.timeScale = 0;
	}

	public void adjustAnimationTimeScale(float timeScale)
	{
		SkeletonAniCon.timeScale = timeScale;
	}

}
