using UnityEngine;
using Xunit;

// Job 4: the triggers keep the player's cube-name cache (slots: 0 AboveTrigger, 1 AboveTrigger1, 2 FrontTrigger,
// 3 BottomTrigger) and its answer decides: 1 jump (a block ahead, ground below, nothing above), 2 fall (nothing
// below or ahead), 0 nothing. Contacts are the host's hit/leave; cubes are placed by presses on the grid.
public class MovementTests : SceneTest
{
	static PlayerController Player { get { return PlayerController.instace; } }
	static string Anim { get { return Player.GetComponent<AnimatorController>().SkeletonAniCon.AnimationName; } }

	// The map cell dc columns ahead of the player and dr rows above the ground row it stands on.
	internal static string Below(int dc, int dr = 0)
	{
		var (c, r) = Commands.PlayerCell();
		return "@" + (c + dc) + "," + (r - 1 + dr);
	}

	// Past stage 0's speed change (its map's 97th cell), which sets the gravity back.
	void StartRun() { StartRun(seconds: 4); }

	[Fact]
	public void BlockAheadMakesPlayerJumpLandingRunsLeavingLastBlockFalls()
	{
		StartRun();
		string ground = Below(0), step = Below(2, 1);
		Do("click " + step, "hit BottomTrigger " + ground, "hit FrontTrigger " + step);
		Assert.Equal("jump_up", Anim);
		Assert.True(Player.myRigidbody.velocity.y > 0);
		Assert.Equal(-60f, Player.GravityValue);

		Do("leave BottomTrigger " + ground, "leave FrontTrigger " + step, "hit BottomTrigger " + step);
		Assert.Equal("run", Anim);
		Do("leave BottomTrigger " + step);
		Assert.Equal("jump_down", Anim);
		Assert.Equal(-160f, Player.GravityValue);
	}

	[Fact]
	public void BlockAheadGivesNoJumpWhenEitherAboveTriggerHoldsABlock()
	{
		StartRun();
		string ground = Below(0), wall = Below(2, 1), top = Below(2, 2);
		Do("click " + wall, "click " + top, "hit FrontTrigger " + wall);
		Assert.NotEqual("jump_up", Anim); // nothing below yet
		Do("leave FrontTrigger " + wall, "hit BottomTrigger " + ground);
		foreach (string above in new[] { "AboveTrigger", "AboveTrigger1" })
		{
			Do("hit " + above + " " + top, "hit FrontTrigger " + wall);
			Assert.Equal("run", Anim);
			Do("leave FrontTrigger " + wall, "leave " + above + " " + top);
		}
		Do("hit FrontTrigger " + wall);
		Assert.Equal("jump_up", Anim);
	}

	[Fact]
	public void FallWaitsForLastBlockBelowAndIsHarderAboveSpeed5()
	{
		StartRun();
		string a = Below(0), b = Below(1);
		Do("hit BottomTrigger " + a, "hit BottomTrigger " + b, "leave BottomTrigger " + a);
		Assert.Equal("run", Anim);
		Do("leave BottomTrigger " + b);
		Assert.Equal("jump_down", Anim);
		Assert.Equal(-160f, Player.GravityValue);

		GameAttribute.gameAttribute.speed = 6; // a fast stage's speed (stage 4)
		Do("hit BottomTrigger " + b, "leave BottomTrigger " + b);
		Assert.Equal(-1600f, Player.GravityValue);
	}

	// A block that vanishes under the player (a trans cube's end, or a rock or missile breaking an added cube)
	// takes the names of its slot with it; leaving the other block then falls instead of standing on a stale name.
	[Fact]
	public void HiddenBlockBelowLeavesNoStaleName()
	{
		StartRun();
		string ground = Below(0), added = Below(1, 1);
		Do("click " + added, "hit BottomTrigger " + added, "hit BottomTrigger " + ground, "send " + added + " HideObj");
		Do("leave BottomTrigger " + ground);
		Assert.Equal("jump_down", Anim);
	}

	// CacheTest holds the same rules as the player's cache: the same updates give the same answers.
	[Fact]
	public void CacheTestAnswersAsThePlayersCache()
	{
		Load();
		CacheTest test = Find("CacheTest").GetComponent<CacheTest>();
		var steps = new (int slot, string name, int answer)[] {
			(3, "g", 0), (2, "w", 1), (0, "x", 0), (-1, "x", 1), (3, "h", 1), (3, null, 1), (3, null, 0), (2, null, 2),
			(1, "y", 2), (1, "z", 2), (-1, "y", 2), (1, null, 2), (3, "g", 0), (2, "w", 1) };
		foreach (var (slot, name, answer) in steps)
		{
			if (slot < 0) { test.ImportantCubeNameCacheChange(name); Player.ImportantCubeNameCacheChange(name); }
			else { test.ImportantCubeNameCacheUpdate(slot, name); Player.ImportantCubeNameCacheUpdate(slot, name); }
			Assert.Equal(answer, test.ImportantCubeNameCacheHandle());
			Assert.Equal(answer, Player.ImportantCubeNameCacheHandle());
		}
	}
}
