using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>After a run ends: the revive panel, the end panel's score, record and reward, and the chest.</summary>
public class ReviveEndTests : RunSceneTest
{
	// Job 11: 600 coins revive; the map steps back six columns, 3-2-1-go, play goes on.
	[Fact]
	public void ReviveStepsBackAndCountsDown()
	{
		StartRun(1000);
		Do("wait 5", "hit Player BottomFence", "wait 1.2");
		float died = Distance;
		Do("click ResButton", "wait 1.2");
		Assert.Equal("400", Label("CoinLabel"));
		Assert.False(OnScreen("ResPanel"));
		Assert.Equal(died - 540 - died % 90, Distance);
		Assert.Equal(Set_GameSate.GamePause, Game.gameState);   // the countdown runs first
		Do("wait 2.5");
		Assert.Equal(Set_GameSate.GamePlaying, Game.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Distance > died - 540);
	}

	// 599 coins: the revive button does nothing, the panel stays.
	[Fact]
	public void ReviveWithTooFewCoinsDoesNothing()
	{
		StartRun(599);
		Do("wait 2", "hit Player BottomFence", "wait 1.2", "click ResButton", "wait 1.5");
		Assert.Equal(599, GameData.LoadGolds());
		Assert.Equal(Set_GameSate.GameOver, Game.gameState);
		Assert.True(OnScreen("ResPanel"));
	}

	// Job 12: closing the revive panel opens the end panel; its figures count up to the run's score,
	// which is saved as the best; then restart, and home from the next end.
	[Fact]
	public void EndOfRunScoresSavesAndGoesOn()
	{
		Own(Cubes);                                     // no chest over the figures
		StartRun(0);
		Do("hit Player " + Coming("Magnet"), "hit Player " + Coming("Shield"), "hit Player BottomFence", "wait 1.2");
		// Score = distance x 12 + stars x ExpressionFactor (2: no cubes placed); reward 100 / 100 x 0.5, rounded up.
		int distance = int.Parse(Label("DisLabel")), stars = int.Parse(Label("StarLabel")), score = distance * 12 + stars * 2;
		Assert.Equal(100, stars);
		Do("click ResCloseBtn", "wait 2");
		Assert.True(OnScreen("EndPanel"));
		Assert.InRange(int.Parse(Label("Score")), 1, score - 1);
		Do("wait 3");
		Assert.Equal(new[] { distance, stars, 1, score, score },
			new[] { "Distance", "Stars", "Gold", "Best", "Score" }.Select(l => int.Parse(Label(l))).ToArray());
		Assert.NotNull(Find("NewRecord"));
		Assert.Equal((score, distance, 1), (GameData.LoadHScore(), GameData.LoadHDisScore(), GameData.LoadGolds()));

		Do("click ResetButton", "wait 1.5");
		Assert.Equal(Set_GameSate.GamePlaying, Game.gameState);
		Assert.False(OnScreen("EndPanel"));
		Assert.Equal("0", Label("StarLabel"));
		Do("hit Player BottomFence", "wait 1.2", "click ResCloseBtn", "wait 1.5", "click HomeButton", "wait 1");
		Assert.Equal(Set_GameSate.GameMenu, Game.gameState);
		Assert.False(OnScreen("EndPanel"));
	}

	// A score under the saved best leaves best score and distance as they were, with no new-record mark.
	[Fact]
	public void RecordNotBeatenIsKept()
	{
		Prefs("HightScore", 100000);
		Prefs("HDistanceScore", 5000);
		Own(Cubes);
		StartRun(0);
		Do("wait 3", "hit Player BottomFence", "wait 1.2", "click ResCloseBtn", "wait 5");
		Assert.Equal((100000, 5000), (GameData.LoadHScore(), GameData.LoadHDisScore()));
		Assert.Equal("100000", Label("Best"));
		Assert.Null(Find("NewRecord"));
	}

	// CalculateScore's bands: stars / 100 (whole hundreds) times the band's rate, rounded up.
	[Theory]
	[InlineData(1000, 5)]       // up to 1000 (inclusive): 0.5
	[InlineData(1250, 8)]       // 1001 to 3000: 12 x 0.6, rounded up
	[InlineData(50000, 800)]    // above 40000: 1.6
	public void RewardCoinsByStarBand(int stars, int reward)
	{
		StartRun(0);
		Game.score = stars;                             // the stars of a long run
		GameController.instace.UpdateScoreLabel(0);
		Do("hit Player BottomFence", "wait 1.2", "click ResCloseBtn", "wait 1");
		Assert.Equal(reward, GameData.LoadGolds());
	}

	// Job 13: of the skins, only cube defaultcube3 (AddCube6) and role defaultrole2 (Player3) are not owned;
	// the chest offers one of them and the trial run uses it.
	[Fact]
	public void ChestOffersAnUnownedSkinForATrial()
	{
		Own(Cubes.Where(c => c != "defaultcube3").ToArray());
		Own("defaultrole", "defaultrole1", "defaultrole3", "defaultrole4");
		string award = OpenChest();
		Do("click TrialBtn", "wait 1.5");
		Assert.Equal(Set_GameSate.GamePlaying, Game.gameState);
		Assert.Null(Find("Chest"));
		if (award == "AddCube6")
			Assert.Equal("AddCube6", Find(Place(6, 4)).GetComponent<Cube>().mySprite.spriteName);
		else
		{
			Assert.Equal("Player3", award);
			Assert.NotNull(Find("Player2(Clone)"));
		}
	}

	// With every role owned the chest always offers a cube skin.
	[Fact]
	public void ChestOffersACubeWhenEveryRoleIsOwned()
	{
		Own(Cubes.Where(c => c != "defaultcube3").ToArray());
		Own("defaultrole", "defaultrole1", "defaultrole2", "defaultrole3", "defaultrole4");
		Assert.Equal("AddCube6", OpenChest());
	}

	static readonly string[] Cubes = { "defaultcube", "defaultcube0", "defaultcube01", "defaultcube2", "defaultcube3", "defaultcube4", "defaultcube5", "defaultcube6" };

	// Skins bought in earlier launches; with every cube owned the end panel never shows the chest.
	void Own(params string[] skins)
	{
		foreach (string s in skins) Prefs(s, 1);
	}

	// Ends runs, restarting from the end panel, until the end panel shows the chest; opens it.
	string OpenChest()
	{
		string[] end = { "hit Player BottomFence", "wait 1.2", "click ResCloseBtn", "wait 1" };
		StartRun(0);
		Do(end);
		for (int i = 0; i < 80 && Find("Chest") == null; i++)
			Do(new[] { "click ResetButton", "wait 1.5" }.Concat(end).ToArray());
		Do("click Box", "wait 2.1");
		Assert.NotNull(Find("ShowPanel"));
		return Find("Award").GetComponent<UISprite>().spriteName;
	}
}
