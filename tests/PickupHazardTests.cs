using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What the runs of PickupHazardTests and ReviveEndTests share: a launch after the tutorial, playing on
/// until the map brings something, and what the screen shows of it.
/// </summary>
public abstract class RunSceneTest : SceneTest
{
	protected static float Distance { get { return RunManager.Call().TravelDistance; } }

	// Plays on until the map brings an object with this tag or prefab name ("RockFall", "RockFall2", ...) that
	// is not used yet; returns its name for the commands.
	protected string Coming(string what)
	{
		for (int s = 0; s < 400; s++)
		{
			GameObject go = Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.transform.parent == Scene.Pool.transform
				&& (g.tag == what || g.name.TrimEnd("0123456789".ToCharArray()) == what) && !used.Contains(g.name));
			if (go != null) return go.name;
			Do("wait 0.5");
		}
		throw new Xunit.Sdk.XunitException("no " + what + " came");
	}
	readonly List<string> used = new List<string>();

	// Marks a map object as used, so Coming passes it over.
	protected string Used(string name) { used.Add(name); return name; }

	// Places an added cube on the cell row r, n columns into the touch grid (n > 5 clears the player; the grid
	// starts at column 0 until the run passes it); returns its name.
	protected string Place(int n, int r)
	{
		int c = System.Math.Max(0, (int)(Distance / 90)) + n;
		Do("click @" + c + "," + r);
		GameObject cube = Find("@" + c + "," + r);
		Assert.True(cube != null, Output);
		return cube.name;
	}

	// The "+N" bonus pop-ups on screen.
	protected static string[] Pops()
	{
		return Engine.Objects.Where(g => g.name == "TextLabel" && g.activeInHierarchy).Select(g => g.GetComponent<UILabel>().text).ToArray();
	}

	protected static bool OnScreen(string panel) { return System.Math.Abs(GameObject.Find(panel).transform.position.y) < 0.01f; }
}

/// <summary>Pick-ups, breaking added cubes, hazards and the toolbar's items, as a player meets them in a run.</summary>
public class PickupHazardTests : RunSceneTest
{
	// Job 5: the stage maps bring magnet, shield, god, then stars; the runner takes each.
	[Fact]
	public void PickUpsScoreAndTakeEffect()
	{
		StartRun(0);
		string magnet = Coming("Magnet"), shield = Coming("Shield");
		Do("hit Player " + magnet);
		Assert.True(Game.magnetBool);
		Assert.Equal("50", Label("StarLabel"));
		Assert.Contains("+50", Pops());
		Assert.True(Find("MagnetMask").activeSelf);
		// The magnet pulls the next pick-up to the runner.
		float before = Vector3.Distance(Find(shield).transform.position, Find("Player").transform.position);
		Do("hit Player0(Clone)/Magnet " + shield, "wait 0.3");
		Assert.True(Vector3.Distance(Find(shield).transform.position, Find("Player").transform.position) < before / 2);
		Do("hit Player " + shield);
		Assert.True(Game.invincible);
		Assert.Equal("1", Label("ShieldTime"));

		Do("hit Player " + Coming("God"));
		Assert.True(Game.sprintBool);
		Assert.Equal(20f, Game.speed);
		// Just before the flight ends the player places a cube ahead; GodCloseMapRefresh takes it away.
		Do("wait 6.2");
		Place(12, 4);
		Do("wait 0.5");
		Assert.False(Game.sprintBool);
		Assert.True(Game.speed < 20f);
		Assert.Null(Find("AddedCube"));
		Assert.Equal("GroundCube", Find("@" + ((int)(Distance / 90) + 1) + ",2").tag);

		int score = Game.score;
		Do("hit Player " + Coming("Star"));
		Assert.Equal((score + 10).ToString(), Label("StarLabel"));
		Do("wait 1", "hit Player " + Coming("SuperStar"));
		Assert.Equal((score + 10 + 20).ToString(), Label("StarLabel"));
	}

	// The recovery and incentive maps hold lines of stars; stars taken under 0.5 s apart chain into combo bonuses.
	[Fact]
	public void StarLinesChainIntoComboBonuses()
	{
		StartRun(0);
		Coming("Star");
		// A recovery map's line: the label counts each star; ten in a chain, a pause, and the next one pays +50.
		int score = Game.score;
		for (int i = 1; i <= 10; i++)
		{
			Do("wait 0.2", "hit Player Star");
			Assert.Equal((score + 10 * i).ToString(), Label("StarLabel"));
		}
		Assert.Empty(Pops());
		Do("wait 0.6", "hit Player Star");
		Assert.Equal(new[] { "+50" }, Pops());

		// An incentive map's line: the 28th star of a chain pays +150 at once.
		for (int s = 0; s < 600 && !Run.MapName.StartsWith("1122"); s++) Do("wait 0.5");
		Coming("Star");
		Do("wait 1");
		for (int i = 1; i < 28; i++) Do("hit Player Star", "wait 0.1");
		Assert.Empty(Pops());
		Do("hit Player Star");
		Assert.Equal(new[] { "+150" }, Pops());
	}

	// Job 6: rocks fall on cubes the player placed; four breaks within 2 s each chain to Good.
	[Fact]
	public void RocksBreakAddedCubesAndChainGood()
	{
		StartRun(0);
		string[] rocks = Enumerable.Range(0, 4).Select(i => Used(Coming("RockFall"))).ToArray();
		string[] cubes = Enumerable.Range(7, 4).Select(n => Place(n, 4)).ToArray();
		Do(Enumerable.Range(0, 4).Select(i => "hit " + rocks[i] + " " + cubes[i]).ToArray());
		Assert.Equal(new[] { "+20", "+20", "+20", "+50" }, Pops());
		Assert.NotNull(Find("Good(Clone)"));
		Assert.All(cubes, c => Assert.Null(Find(c)));
		Assert.All(rocks, r => Assert.Null(Find(r)));

		// A spike breaks under an added cube too; the bursts of rocks and spike go back to the pool.
		string spike = Coming("SpikeCube1");
		Do("hit " + Place(6, 3) + " " + spike + "/Spike", "wait 0.3");
		Assert.Null(Find(spike));
		Assert.Null(Find("ExplosionLand"));
		Assert.Null(Find("dici"));
	}

	// Job 7: each hazard ends the run; the revive panel comes with the gap to the best score.
	[Theory]
	[InlineData("BottomFence")]
	[InlineData("block")]
	[InlineData("SpikeCube1")]
	[InlineData("RockFall")]
	[InlineData("MissileCube")]
	public void HazardEndsTheRun(string hazard)
	{
		Prefs("HightScore", 100000);
		StartRun(0);
		string what = hazard == "block" ? Place(6, 5) : hazard == "BottomFence" ? hazard
			: hazard == "RockFall" ? Coming(hazard) : Coming(hazard) + "/" + (hazard == "MissileCube" ? "Missile" : "Spike");
		Do("hit Player " + what, "wait 1.2");
		Assert.Equal(Set_GameSate.GameOver, Game.gameState);
		Assert.True(OnScreen("ResPanel"));
		Assert.Equal(0, Game.score);                    // no stars yet: the score is the distance x 12
		Assert.Equal((100000 - int.Parse(Label("DisLabel")) * 12).ToString(), Label("GapLabel"));
	}

	// A shield charge is spent on a spike instead of the run; the next spike ends it.
	[Fact]
	public void ShieldChargeSpentInsteadOfDeath()
	{
		StartRun(1000);
		Do("wait 4", "click ShieldBtn");
		Assert.True(Game.invincible);
		string spike = Coming("SpikeCube1");
		Do("hit Player " + spike + "/Spike");
		Assert.Equal(Set_GameSate.GamePlaying, Game.gameState);
		Assert.False(Game.invincible);
		Assert.Equal(0, Game.holdNums);
		Assert.Null(Find(spike));                      // the spike went down
		Assert.Equal("", Label("ShieldTime"));
		Do("hit Player " + Coming("SpikeCube1") + "/Spike");
		Assert.Equal(Set_GameSate.GameOver, Game.gameState);
	}

	// Job 8: the toolbar sells magnet 10, shield 100 and god 800; masks and seconds count down.
	[Fact]
	public void ToolbarItemsCostCoinsAndCountDown()
	{
		StartRun(1000);
		Do("wait 4", "click MagnetBtn", "wait 3.5");
		Assert.Equal("990", Label("CoinLabel"));
		Assert.True(Game.magnetBool);
		Assert.True(Find("MagnetMask").activeSelf);
		Assert.Equal("7", Label("MagnetTime"));
		Do("click ShieldBtn");
		Assert.Equal("890", Label("CoinLabel"));
		Assert.Equal("1", Label("ShieldTime"));
		Do("click GodBtn", "wait 2.5");
		Assert.Equal("90", Label("CoinLabel"));
		Assert.Equal(90, GameData.LoadGolds());
		Assert.True(Game.sprintBool);
		Assert.Equal("4", Label("GodTime"));
		Do("wait 4");
		// God is over: its mask is gone and 90 coins cannot buy another; the magnet can be bought again.
		Assert.Null(Find("GodMask"));
		Assert.Equal("", Label("GodTime"));
		Assert.False(Find("GodBtn").GetComponent<UIButton>().enabled);
		Assert.True(Find("MagnetBtn").GetComponent<UIButton>().enabled);
	}

	// ToolBarControll.initButton: the coin bands that enable the items when the bar comes in.
	[Theory]
	[InlineData(9, false, false, false)]
	[InlineData(10, true, false, false)]
	[InlineData(100, true, true, false)]
	[InlineData(800, true, true, true)]
	public void ToolbarButtonsFollowCoinBands(int coins, bool magnet, bool shield, bool god)
	{
		StartRun(coins);
		Assert.Equal(new[] { magnet, shield, god },
			new[] { "MagnetBtn", "ShieldBtn", "GodBtn" }.Select(b => Find(b).GetComponent<UIButton>().enabled).ToArray());
	}
}
