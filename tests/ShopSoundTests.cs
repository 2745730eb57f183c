/*
 * Drives the scene through host commands to check the shop, the sound toggles, the audio manager
 * and what PlayerPrefs keep between loads. Each test begins with Menu, which writes its keys
 * before Load reads them. A key meant as earlier saved state, such as an owned skin, is therefore
 * set before Menu. Assertions read both GameData's saved values and the widgets (labels, tab
 * sprites, active flags), so saved state and screen must agree.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 15 (shop), 16 (sound off and on), 21 (audio), 22 (saved data across launches of the scene); the shop's
// buying rule (the coins must cover an unowned item; an owned one goes into use for nothing).
public class ShopSoundTests : SceneTest
{
	/// <summary>
	/// Returns a shop tab button's sprite name; the selected tab shows "btchose", which is how the
	/// tests tell which page is open.
	/// </summary>
	static string Tab(string tab) { return Scene.Root.transform.Find("ShopPanel/bg/" + tab).GetComponent<UISprite>().spriteName; }
	/// <summary>
	/// This is the source the sound toggles and PlayMisSound drive. It is separate from the
	/// AudioSource on the manager's own object, which PlayFxSound and PlayMusicSound use.
	/// </summary>
	static AudioSource Music { get { return AudioManager.instance.musicAudio; } }

	// A player past the tutorial with this balance, at the menu once its buttons have landed.
	void Menu(int coins)
	{
		Prefs("NewbieGuide", 3);
		Prefs("Golds", coins);
		Load();
		Do("wait 0.5");
	}

	// The panels on screen, as the host's show lists them.
	string Panels() { Do("show"); return Output.Split('\n').Last(l => l.StartsWith("panels:")); }

	[Fact]
	public void ShopBuysARoleWithCoinsPutsAnOwnedCubeIntoUseAndCoinPacksPayNothing()
	{
		Menu(2500);
		// The coin bar's button opens the coin page; a pack adds nothing, as the billing stand-in pays nothing.
		Do("click CoinBar/AddCoinBtn");
		Assert.True(Active("ShopPanel/bg"));
		Assert.Equal("btchose", Tab("propsbt"));
		Do("click coins1", "click backbt");
		Assert.False(Active("ShopPanel/bg"));
		Assert.Equal(2500, GameData.LoadGolds());

		Do("click MemuPanel/mallButton");
		Assert.True(Active("ShopPanel/bg"));
		Assert.False(Active("MemuPanel"));
		Assert.Equal("btchose", Tab("rolebt"));
		Assert.Equal("2500", Label("ShopPanel/bg/coin/Label"));

		Do("click defaultrole2");
		// The role costs 2000, so 2500 - 2000 = 500, and the shop label, the coin bar and the
		// saved balance all show that figure.
		Assert.Equal(500, GameData.LoadGolds());
		Assert.Equal("500", Label("ShopPanel/bg/coin/Label"));
		Assert.Equal("500", Label("CoinBar/CoinLabel"));
		Assert.Equal(1, GameData.LoadIsRoleBuyed("defaultrole2"));
		Assert.Equal("defaultrole2", GameData.LoadCurrentUsedRole());
		Assert.NotNull(Find("Player2"));
		Assert.Null(Find("Player0"));

		Do("click cubebt", "click defaultcube");
		Assert.Equal("btchose", Tab("cubebt"));
		Assert.Equal("defaultcube", GameData.LoadCurrentUsedCube());
		Do("click propsbt", "click coins2");
		Assert.Equal(500, GameData.LoadGolds());

		Do("click backbt2");
		Assert.False(Active("ShopPanel/bg"));
		Assert.True(Active("MemuPanel"));
		Assert.Equal(Set_GameSate.GameMenu, GameAttribute.gameAttribute.gameState);
	}

	[Fact]
	public void PurchaseNeedsCoinsThatCoverItsPriceButAnOwnedSkinGoesIntoUseFree()
	{
		// Set before Menu so that Load sees defaultrole3 as already owned.
		Prefs("defaultrole3", 1);
		Menu(1500);
		Do("click MemuPanel/mallButton", "click defaultrole2");
		// A role costs 2000: nothing is bought, paid or put into use.
		Assert.Equal(1500, GameData.LoadGolds());
		Assert.Equal(0, GameData.LoadIsRoleBuyed("defaultrole2"));
		// The refused purchase also leaves the current role unchanged, so the menu keeps Player0.
		Assert.Equal("", GameData.LoadCurrentUsedRole());
		Assert.NotNull(Find("Player0"));

		Do("click defaultrole3");
		Assert.Equal(1500, GameData.LoadGolds());
		Assert.Equal("defaultrole3", GameData.LoadCurrentUsedRole());
		Assert.NotNull(Find("Player3"));

		// A cube costs 1000: the first is covered, the second no longer is.
		Do("click cubebt", "click defaultcube2", "click defaultcube3");
		// After defaultcube2, 1500 - 1000 = 500; that is under the 1000 for defaultcube3, so only
		// the first is bought and put into use.
		Assert.Equal(500, GameData.LoadGolds());
		Assert.Equal(1, GameData.LoadIsCubeBuyed("defaultcube2"));
		Assert.Equal(0, GameData.LoadIsCubeBuyed("defaultcube3"));
		Assert.Equal("defaultcube2", GameData.LoadCurrentUsedCube());
	}

	[Fact]
	public void SoundGoesOffAndOnFromTheMenuAndThePausePanel()
	{
		Menu(0);
		Assert.True(Music.isPlaying);
		Do("click MemuPanel/MisButton/buttonOn");
		Assert.False(Music.isPlaying);
		Assert.True(Active("MemuPanel/MisButton/buttonOff"));
		Assert.False(Active("MemuPanel/MisButton/buttonOn"));
		// The menu toggle also flips the pause panel's pair, so both stay in step before a run has
		// started.
		Assert.True(Active("PausePanel/SoundOff"));
		Assert.False(Active("PausePanel/SoundOn"));

		Do("click MemuPanel/MisButton/buttonOff");
		Assert.True(Music.isPlaying);
		Assert.Equal(0.4f, Music.volume);
		Assert.True(Active("MemuPanel/MisButton/buttonOn"));
		Assert.True(Active("PausePanel/SoundOn"));

		Do("click StartButton", "wait 1", "click PauseBtn", "wait 1.2");
		Assert.Equal(Set_GameSate.GamePause, GameAttribute.gameAttribute.gameState);
		Assert.Contains("PausePanel", Panels());
		Do("click PausePanel/SoundOn");
		Assert.False(Music.isPlaying);
		Assert.True(Active("PausePanel/SoundOff"));
		Assert.True(Active("MemuPanel/MisButton/buttonOff"));
		Do("click PausePanel/SoundOff");
		Assert.True(Music.isPlaying);
		Assert.True(Active("PausePanel/SoundOn"));
		Assert.True(Active("MemuPanel/MisButton/buttonOn"));
	}

	[Fact]
	public void AudioPlaysEffectsMusicAndOverlappingEffectsThroughThePool()
	{
		Menu(0);
		AudioManager audio = AudioManager.instance;
		AudioSource main = audio.GetComponent<AudioSource>();
		Do("click MemuPanel/helpButton");
		Assert.Equal("buttonfx", main.played.Last());
		// An unknown clip name plays nothing; the last played name stays buttonfx from the help
		// button click.
		audio.PlayFxSound("no such clip");
		Assert.Equal("buttonfx", main.played.Last());

		// Each overlapping effect gets a source of its own from the pool, reused once despawned.
		audio.PlayFxSoundOverlap("bomb");
		audio.PlayFxSoundOverlap("rockFx");
		// Pool entries without an AudioSource are skipped; in pool order, the two sources found
		// hold the two clips.
		AudioSource[] shots = Enumerable.Range(0, Scene.Pool.Count).Select(i => Scene.Pool[i].GetComponent<AudioSource>()).Where(s => s != null).ToArray();
		Assert.Equal(new[] { "bomb", "rockFx" }, shots.Select(s => s.clip.name));
		Assert.All(shots, s => Assert.True(s.isPlaying && s.volume == 0.6f));
		// Despawning the first shot frees its source; the next overlapping effect lands on that
		// same source and makes it active again.
		Scene.Pool.Despawn(shots[0].transform);
		audio.PlayFxSoundOverlap("SpikeBroke");
		Assert.Equal("SpikeBroke", shots[0].clip.name);
		Assert.True(shots[0].gameObject.activeSelf);

		// With volume off, the pooled sources go to 0, and the effect, overlap and music calls
		// change neither the main source's last clip nor the pooled clip; turning volume back on
		// restores 0.6.
		audio.IsPlayVolume(false);
		Assert.All(shots, s => Assert.Equal(0f, s.volume));
		audio.PlayFxSound("good");
		audio.PlayFxSoundOverlap("great");
		audio.PlayMusicSound("BG2", false);
		Assert.Equal("buttonfx", main.played.Last());
		Assert.Equal("SpikeBroke", shots[0].clip.name);
		audio.IsPlayVolume(true);
		Assert.All(shots, s => Assert.Equal(0.6f, s.volume));

		// Given true, PlayMusicSound loops BG2 on the main source; CloseMusicSound then stops it.
		audio.PlayMusicSound("BG2", true);
		Assert.True(main.isPlaying && main.loop);
		Assert.Equal("BG2", main.clip.name);
		audio.CloseMusicSound("BG2");
		Assert.False(main.isPlaying);
		// PlayMisSound plays on the music source instead, not looping when given false, and
		// ClearAudioSource leaves that source playing.
		audio.PlayMisSound("BG2", false);
		Assert.Equal("BG2", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.False(Music.loop);
		audio.ClearAudioSource();
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void CoinsAndTheRoleBoughtStayForTheNextLaunch()
	{
		Menu(2500);
		Do("click MemuPanel/mallButton", "click defaultrole1");
		// A second Load reopens the scene on the same prefs file, which acts as a new launch.
		Load();
		Do("wait 0.5");
		Assert.Equal("500", Label("CoinBar/CoinLabel"));
		Assert.NotNull(Find("Player1"));
		// Neither click charges anything: the balance stays 500, and the last role clicked is the
		// one in use.
		Do("click MemuPanel/mallButton", "click defaultrole", "click defaultrole1");
		Assert.Equal(500, GameData.LoadGolds());
		Assert.Equal("defaultrole1", GameData.LoadCurrentUsedRole());
	}
}
