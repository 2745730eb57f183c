/*
 * Drives the menu, the revive panel, the login buttons and the inventory sample through the scene
 * host's commands. It checks coins, panels, console output and button states against saved values.
 * Menu saves the tutorial stage that skips the masks and a coin balance, loads the scene and waits
 * half a second, so most tests start from an idle menu. Console swaps standard output for a
 * StringWriter while its commands run and puts the old writer back even when a command throws.
 * Coins reads the balance through GameData, so the asserts check what was saved and not only what
 * a label shows.
 */
using System;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

// Jobs 17 (watch an ad), 18 (leaderboard and rating), 19 (account), 24 (the NGUI inventory samples) and
// 25 (DOTweenAnimationExtensions.IsSameOrSubclassOf).
public class AdsSocialTests : SceneTest
{
	static int Coins { get { return GameData.LoadGolds(); } }

	void Menu(int coins)
	{
		Prefs("NewbieGuide", 3);
		Prefs("Golds", coins);
		Load();
		// Right after a load the start button is still disabled; half a second is enough for it to
		// turn on.
		Do("wait 0.5");
	}

	// What the game prints on the console (the leaderboard, the store page) while the commands run.
	string Console(params string[] commands)
	{
		// Kept so the finally block can restore it; otherwise later tests would write into this
		// test's StringWriter.
		TextWriter was = System.Console.Out;
		var text = new StringWriter();
		System.Console.SetOut(text);
		try { Do(commands); }
		finally { System.Console.SetOut(was); }
		return text.ToString();
	}

	[Fact]
	public void WatchingAnAdPays200FromTheMenuAndFromTheRevivePanel()
	{
		Menu(100);
		Do("click getCoinBtn");
		Assert.True(Active("MemuPanel/JiangliPanel"));
		Assert.False(Active("MemuPanel/MisButton/buttonOn"));   // muted while the ad plays
		Do("click AwardBtn");
		// 100 saved plus the 200 the ad pays gives 300, in both the saved value and the label.
		Assert.Equal(300, Coins);
		Assert.Equal("300", Label("CoinBar/CoinLabel"));
		Assert.False(Active("MemuPanel/JiangliPanel"));
		Assert.True(Active("MemuPanel/MisButton/buttonOn"));
		Do("click StartButton", "wait 1");
		Assert.Equal(Set_GameSate.GamePlaying, GameAttribute.gameAttribute.gameState);

		// Fall onto the fence: the revive panel comes up; its ad button follows availability (polled each 2.5 s).
		Do("hit Player BottomFence", "wait 4");
		Assert.Equal(Set_GameSate.GameOver, GameAttribute.gameAttribute.gameState);
		// The 4 s wait covers at least one 2.5 s poll, so by now the button reflects the ad's
		// availability.
		Assert.True(Find("TvButton").GetComponent<UIButton>().enabled);
		Do("click TvButton");
		Assert.True(Active("ResPanel/AwardPanel"));
		Do("click AwakeBtn");
		// The revive panel's ad pays a second 200 on top of the 300: 500.
		Assert.Equal(500, Coins);
		Assert.False(Active("ResPanel/AwardPanel"));
		Do("click ResCloseBtn", "wait 1.5");
		// Once the revive panel is closed, the end panel stands at y 0, compared to three decimal
		// places.
		Assert.Equal(0f, Find("EndPanel").transform.position.y, 3);
	}

	[Fact]
	public void RankReportsBothBestScoresWhenSignedInElseSignsInAndRatingOpensTheStore()
	{
		Prefs("HightScore", 5000);
		Prefs("HDistanceScore", 70);
		Menu(0);
		// Rating works from the menu without a sign-in; opening the store appears as an OpenURL
		// line in the captured output.
		Assert.Contains("OpenURL market://details?id=com.cube.test", Console("click likeButton"));

		// The rank buttons are on the end panel (the Android menu hides its own).
		Do("click StartButton", "wait 1", "hit Player BottomFence", "wait 2", "click ResCloseBtn", "wait 1.5");
		Assert.True(Social.localUser.authenticated);
		string board = Console("click RankButton");
		Assert.Contains("Leaderboard com.cube.test: 5000", board);
		Assert.Contains("Leaderboard com.cube.distance: 70", board);

		// Signed out (the sign-in stand-in reset): the first click signs in again, the next one reports.
		typeof(Social).GetMethod("Reset", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
		Assert.DoesNotContain("Leaderboard", Console("click RankButton"));
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Leaderboard com.cube.test: 5000", Console("click RankButton"));
	}

	[Fact]
	public void LoginIsANoOpOffAndroidAndTheSdkAnswersSwitchTheLoginButtons()
	{
		Menu(0);
		// The flags are read in this order, so each expected array reads login, switch, modify.
		string[] buttons = { "LoginBtn", "SwicthBtn", "ModifyBtn" };
		Func<bool[]> shown = () => buttons.Select(b => Active("MemuPanel/BaiduLoginBtn/" + b)).ToArray();
		Do("click LoginBtn");
		Assert.Equal(new[] { true, false, false }, shown());
		// Each send delivers an SDK answer as a message to MemuPanel. Success shows switch and
		// modify, guest shows switch only, and failure goes back to login only.
		Do("send MemuPanel BaiduLoginSuc ok");
		Assert.Equal(new[] { false, true, true }, shown());
		Do("send MemuPanel BaiduLoginTourist guest");
		Assert.Equal(new[] { false, true, false }, shown());
		Do("send MemuPanel BaiduLoginFail denied");
		Assert.Equal(new[] { true, false, false }, shown());
		Assert.DoesNotContain("no active object", Output);
	}

	[Fact]
	public void EquipItemsEquipsItsIdsAtStartAndEquipRandomItemOneMoreOnClick()
	{
		Menu(0);
		GameObject inventory = GameObject.Find("Inventory");
		var equipped = inventory.GetComponent<InvEquipment>().equippedItems;
		// Ids 0 and 2 were equipped at start, and EquipItems is no longer on the object
		// afterwards.
		Assert.Equal(new[] { 0, 2 }, equipped.Select(i => i.id));
		Assert.Null(inventory.GetComponent<EquipItems>());
		Do("click EquipRandom");
		Assert.Equal(3, equipped.Count);
		InvGameItem item = equipped[2];
		// The random item's base is the first database's entry at its id, and every equipped
		// item's level lies in its base's min to max range.
		Assert.Same(InvDatabase.list[0].items[item.id], item.baseItem);
		Assert.All(equipped, i => Assert.InRange(i.itemLevel, i.baseItem.minItemLevel, i.baseItem.maxItemLevel));
	}

	[Fact]
	public void IsSameOrSubclassOfHoldsForTheTypeItsBasesAndInterfacesOnly()
	{
		Menu(0);
		DOTweenAnimation shake = Find("TvButton").GetComponent<DOTweenAnimation>();
		Assert.True(shake.IsSameOrSubclassOf<DOTweenAnimation>());
		Assert.True(shake.IsSameOrSubclassOf<MonoBehaviour>());
		Assert.False(shake.IsSameOrSubclassOf<UIButton>());
		Assert.True(Find("TvButton").GetComponent<BoxCollider>().IsSameOrSubclassOf<Collider>());
		// A null component gives false and does not throw.
		Assert.False(((Component)null).IsSameOrSubclassOf<Component>());
	}
}
