using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 (launch), 2 (start a run with the tutorial masks), 3 (place cubes); the tutorial stages and the
// stage order (RunManager) they rest on.
public class LaunchRunTests : SceneTest
{
	static string At(GameObject go) { var (c, r) = Commands.Cell(go.transform.localPosition); return "@" + c + "," + r; }

	[Fact]
	public void FirstLaunchShowsMenuOverScrollingGroundAndGives1000Coins()
	{
		Load();
		UIButton start = Find("MemuPanel/StartButton").GetComponent<UIButton>();
		Transform bg = Find("BG/DistantView/View1").transform;
		Assert.False(start.enabled);
		Do("wait 0.5");

		Assert.True(start.enabled);
		Assert.Equal(new Vector3(110, -240, 0), Find("MemuPanel/helpButton").transform.localPosition);
		Assert.Equal(new Vector3(-173, -240, 0), Find("MemuPanel/mallButton").transform.localPosition);
		Assert.Equal(new Vector3(-114, -240, 0), Find("MemuPanel/likeButton").transform.localPosition);
		Assert.Equal(Set_GameSate.GameMenu, Game.gameState);
		Assert.True(Run.TravelDistance > 0);
		Assert.True(bg.localPosition.x < 0);
		// The ground row reaches 1350 past the distance travelled.
		Assert.All(Enumerable.Range(0, Scene.Pool.Count).Select(i => Scene.Pool[i]), t => Assert.Equal(("GroundCube", 2), (t.tag, Commands.Cell(t.localPosition).Item2)));
		Assert.True(Run.MapRefalshDistance >= Run.TravelDistance + 1350);
		Do("hit BottomTrigger " + MovementTests.Below(0));
		Assert.Equal("run", PlayerController.instace.GetComponent<AnimatorController>().SkeletonAniCon.AnimationName);
		Assert.Equal("1000", Label("CoinBar/CoinLabel"));
		Assert.Equal(1000, GameData.LoadGolds());
	}

	[Fact]
	public void FirstRunStopsAtBothTutorialMasksWhoseButtonsPlaceCubesAndResume()
	{
		Load();
		Do("wait 0.5", "click StartButton", "wait 1.3");
		Assert.True(Active("CutScencePanel"));
		Assert.Equal(Set_GameSate.GamePlaying, Game.gameState);
		Assert.Equal("114001", Run.MapName);
		Assert.Equal(4f, Game.speed);
		Do("wait 5");
		Assert.Equal(-0.166f, Find("ToolBarPanel/Top").transform.position.y, 3);

		Assert.True(Active("Gamepanel/mask1"));
		Assert.InRange(Run.TravelDistance, -300f, -200f);
		Assert.Equal(0f, Game.speed);
		Assert.Equal(1, PlayerPrefs.GetInt("NewbieGuide"));
		Assert.Null(Find("@2,2")); // the tutorial map's gap
		Do("click mask1");
		Assert.False(Active("Gamepanel/mask1"));
		Assert.Equal("AddedCube", Find("@2,2").tag);
		Assert.Equal(4f, Game.speed);

		Do("wait 2");
		Assert.True(Active("Gamepanel/mask2"));
		Assert.Equal(2, PlayerPrefs.GetInt("NewbieGuide"));
		Assert.False(TouchManager.Call().gameObject.activeSelf);
		Do("click mask2", "wait 1");
		Assert.Equal("AddedCube", Find("@5,3").tag);
		Assert.Equal(3, PlayerPrefs.GetInt("NewbieGuide"));
		Assert.True(TouchManager.Call().gameObject.activeSelf);
		Assert.InRange(int.Parse(Label("DisLabel")), (int)(Run.TravelDistance / 90) - 1, (int)(Run.TravelDistance / 90));
		Assert.True(Run.TravelDistance > 90);
	}

	[Fact]
	public void PressPlacesCubeInSkinInUseShakesStarsAndGridRecycles()
	{
		Prefs("NewbieGuide", 3);
		Prefs("currentused", "defaultcube3");
		Load();
		Do("wait 0.5", "click StartButton", "wait 3", "click @8,5");
		Transform cube = Find("@8,5").transform;
		Assert.Equal("AddedCube", cube.tag);
		Assert.Equal("AddCube7", cube.GetComponent<Cube>().mySprite.spriteName);
		Do("click @8,5");
		Assert.Single(Enumerable.Range(0, Scene.Pool.Count), i => Scene.Pool[i].tag == "AddedCube");

		// Stars come a few maps in; a press on a star's cell shakes it (with its sound) and places nothing.
		GameObject star = null;
		for (int i = 0; i < 600 && (star == null || Commands.TouchCell(At(star)) == null); i++)
		{
			Do("wait 0.2");
			star = Find("Star");
		}
		Do("click " + At(star));
		Assert.DoesNotContain(Enumerable.Range(0, Scene.Pool.Count).Select(i => Scene.Pool[i]), t => t.tag == "AddedCube" && At(t.gameObject) == At(star));
		Assert.Contains("ClickStar", AudioManager.instance.GetComponent<AudioSource>().played);
		Transform min = TouchManager.Call().transform.GetChild(TouchManager.Call().TouchGroupMin);
		Assert.InRange(min.localPosition.x - Run.TravelDistance, -45f, 45f);

		// Two cubes within 0.2 s: the first one's creation effect still goes back to the pool.
		Do("click @+6,6", "click @+7,6", "wait 0.3");
		Assert.Null(Find("CubeCreate"));
	}

	// A skipped cut scene stays over: when the run ends soon after, it does not bring the runner back over the
	// end panel.
	[Fact]
	public void SkippedCutSceneStaysClosed()
	{
		StartRun(0, 1.3f);
		Assert.True(Active("CutScencePanel"));
		Do("click SkipBtn", "hit Player BottomFence", "wait 1.2", "click ResCloseBtn", "wait 4.5");
		Assert.False(Active("CutScencePanel"));
		Assert.False(PlayerController.instace.transform.Find("GreenBoy").gameObject.activeSelf);
		Assert.False(PlayerController.instace.DieStarEffect.activeSelf);
	}

	// NewbieGuide saved 0, 1 or 2 replays the tutorial (a first launch without coins gets 1000), the coin label
// shows the balance; 3 skips the tutorial:
	// touch is on from the start and the first map is not the tutorial's.
	[Theory]
	[InlineData(0, 0, 0, 1000)]
	[InlineData(2, 500, 0, 500)]
	[InlineData(3, 0, 3, 0)]
	public void SavedTutorialStageDecidesGuideAndFirstMap(int saved, int coins, int guide, int coinsAfter)
	{
		Prefs("NewbieGuide", saved);
		Prefs("Golds", coins);
		Load();
		Assert.Equal(guide, Game.NewguideBool);
		Assert.Equal(coinsAfter, GameData.LoadGolds());
		Assert.Equal(coinsAfter.ToString(), Label("CoinBar/CoinLabel"));
		Do("wait 0.5", "click StartButton", "wait 0.5");
		Assert.Equal(guide == 3, TouchManager.Call().gameObject.activeSelf);
		Assert.Equal(guide == 3, Run.MapName != "114001");
	}

	// Past its last part a stage gives way to the next one with parts (4 -> 6 skips the empty 5); after 29 play
	// loops from 27. Once the new map is under way the speed follows the new stage.
	[Theory]
	[InlineData(4, 6, 4.5f)]
	[InlineData(29, 27, 6f)]
	public void StageAfterItsLastPartSkipsEmptyStagesAndWrapsFrom29To27(int from, int to, float speed)
	{
		Prefs("NewbieGuide", 3);
		Load();
		Do("wait 0.5", "click StartButton", "wait 0.5");
		Run.GameStage = Run.SpeedStage = from;
		Run.StagePart = 1;
		Run.LocalMapRefalshAmount = Run.LocalMapLength;
		Do("wait 1");
		Assert.Equal(to, Run.GameStage);
		Do("wait 4");
		Assert.Equal(to, Run.SpeedStage);
		Assert.Equal(speed, Game.speed);
	}
}
