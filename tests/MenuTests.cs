/*
 * Runs pause, resume, home, restart, help, the scene effects and exit through the host's commands.
 * It checks game state, time scale, panel positions and the pooled ground. AssertPaused gathers
 * the three signs of a pause: state GamePause, time scale 0 and the pause panel at y 0. While
 * playing, the state is GamePlaying, the scale is 1 and the panel is parked at y 2. Every test
 * begins with Load or StartRun, so its waits count from a fresh scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 9 (pause and resume), 10 (home and restart from pause), 14 (help), 20 (scene look), 23 (exit).
public class MenuTests : SceneTest
{
	void AssertPaused(bool paused)
	{
		Assert.Equal(paused ? Set_GameSate.GamePause : Set_GameSate.GamePlaying, Game.gameState);
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		// Three decimal places absorb float error in the panel's world position.
		Assert.Equal(paused ? 0f : 2f, Find("PausePanel").transform.position.y, 3);
	}

	[Fact]
	public void PauseStopsTimeAndResumeCountsDownThenPlayGoesOn()
	{
		StartRun(seconds: 2);
		Do("click PauseBtn", "wait 1.5");
		AssertPaused(true);
		float distance = Run.TravelDistance;
		// With time scale 0, a further second of host time adds no distance, so exact float
		// equality holds.
		Do("wait 1");
		Assert.Equal(distance, Run.TravelDistance);

		Do("click ResumeBtn", "wait 1.2");
		UISprite count = Find("CountZero").GetComponent<UISprite>();
		// 1.2 s into the resume, the countdown shows 3 at full alpha while the state is still
		// paused: play waits for the countdown.
		Assert.Equal((1f, "3"), (count.alpha, count.spriteName));
		Assert.Equal(Set_GameSate.GamePause, Game.gameState);
		// 2.4 s more, 3.6 s in all, ends the countdown. Play resumes and the digit fades out to
		// alpha 0.
		Do("wait 2.4");
		AssertPaused(false);
		Assert.Equal(0f, count.alpha);
		Assert.True(Run.TravelDistance > distance);

		// The platform pauses the app and brings it back: the pause panel pops.
		Do("send GameController OnApplicationPause true", "send GameController OnApplicationPause false", "send GameController OnApplicationFocus true", "wait 1.5");
		AssertPaused(true);
		Do("click ResumeBtn", "wait 3.6");
		AssertPaused(false);
		// Escape logs out (SDKMgr) and keeps the panel from popping on the next return.
		Do("key Escape", "send GameController OnApplicationPause true", "send GameController OnApplicationPause false", "send GameController OnApplicationFocus true", "wait 1.5");
		// The same pause, unpause and focus sequence now leaves play running.
		AssertPaused(false);
	}

	[Fact]
	public void HomeFromPauseResetsMapToMenuAndRestartRunsAfresh()
	{
		StartRun(seconds: 3);
		// The cube placed at column 8, row 5 must be gone after home: every pooled piece is a
		// ground cube on row 2.
		Do("click @8,5", "click PauseBtn", "wait 1.5", "click HomeBtn", "wait 1.5");
		Assert.Equal(Set_GameSate.GameMenu, Game.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find("MemuPanel/StartButton").GetComponent<UIButton>().enabled);
		Assert.All(Enumerable.Range(0, Scene.Pool.Count).Select(i => Scene.Pool[i]), t => Assert.Equal(("GroundCube", 2), (t.tag, Commands.Cell(t.localPosition).Item2)));
		Assert.False(TouchManager.Call().gameObject.activeSelf);
		Assert.Equal(Game.playerStartPos, PlayerController.instace.transform.localPosition);
		Assert.Equal(2f, Find("PausePanel").transform.position.y, 3);

		Do("click StartButton", "wait 5", "click PauseBtn", "wait 1.5");
		// More than 200 travelled makes the restart's drop back under 100 visible.
		Assert.True(Run.TravelDistance > 200);
		Do("click RestartBtn", "wait 0.2");
		Assert.Equal((Set_GameSate.GamePlaying, 1f), (Game.gameState, Time.timeScale));
		Assert.InRange(Run.TravelDistance, 0f, 100f);
		Assert.Equal(0, Run.GameStage);
		Assert.True(TouchManager.Call().gameObject.activeSelf);
		Do("wait 1");
		AssertPaused(false);
	}

	[Fact]
	public void HelpPagesLeftAndRightAndClosesPastTheLastOrByItsButton()
	{
		Load();
		GameObject help = HelpPanel.instance.gameObject;
		// One character per help page, 1 when active, so 100000 means the first of six pages is
		// shown.
		string Pages() { return string.Concat(HelpPanel.instance.helpTexture.Select(p => p.activeSelf ? "1" : "0")); }
		Do("wait 0.5", "click helpButton");
		Assert.True(help.activeSelf);
		Assert.Equal("100000", Pages());
		Assert.False(Active("MemuPanel"));
		Assert.False(PlayerController.instace.transform.Find("GreenBoy").gameObject.activeSelf);
		// Left on the first page stays there, and two rights reach the third page.
		Do("click LeftBtn", "click RightBtn", "click RightBtn");
		Assert.Equal("001000", Pages());
		Do("click LeftBtn");
		Assert.Equal("010000", Pages());
		Do("click RightBtn", "click RightBtn", "click RightBtn", "click RightBtn");
		Assert.Equal("000001", Pages());
		// Right past the sixth page closes help and brings back the menu and the runner.
		Do("click RightBtn");
		Assert.False(help.activeSelf);
		Assert.True(Active("MemuPanel"));
		Assert.True(PlayerController.instace.transform.Find("GreenBoy").gameObject.activeSelf);

		Do("click helpButton", "click RightBtn", "click CloseButton");
		Assert.False(help.activeSelf);
		// CloseButton hides every page as well, and the next opening starts again at page one.
		Assert.Equal("000000", Pages());
		Assert.True(Active("MemuPanel"));
		Do("click helpButton");
		Assert.Equal("100000", Pages());
	}

	[Fact]
	public void KeyAFlashesAndRetexturesBackgroundWithCameraShakeLetterboxAndFps()
	{
		Prefs("NewbieGuide", 3);
		Load();
		Do("wait 1.1");
		Camera cam = Find("Camera").GetComponent<Camera>();
		Assert.Equal(60, Application.targetFrameRate);
		// The FPS label prints the rate with two decimals, matching the target of 60.
		Assert.Equal("60.00", Label("FpsLabel"));
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);

		Do("key A");
		Assert.Equal("bg1_back", Find("BG/BackView").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("bg1_bottom", Find("BG/BottomView/View2").GetComponent<UITexture>().mainTexture.name);
		Assert.True(Active("Gamepanel/SceneFlash"));
		Do("wait 0.3");
		Assert.False(Active("Gamepanel/SceneFlash"));

		// Mark 2 and MapChangeCubeRefresh give every pooled cube the second ground sprite.
		Game.scenceMark = 2;
		Run.MapChangeCubeRefresh();
		Assert.All(Enumerable.Range(0, Scene.Pool.Count).Select(i => Scene.Pool[i]), t => Assert.Equal("GroundCube2", t.GetComponent<Cube>().mySprite.spriteName));

		Do("send GameAttribute ActiveShakeCamera", "wait 0.1");
		// 0.1 s into the shake the camera rect is off its full-screen value, and it is back within
		// 0.6 s.
		Assert.NotEqual(new Rect(0, 0, 1, 1), cam.rect);
		Do("wait 0.5");
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);

		// A wider layout than the 16:9 screen is letterboxed, a narrower one pillarboxed.
		SetResolution res = Find("Camera").GetComponent<SetResolution>();
		// 1280 by 640 is 2:1, wider than 16:9. The height is 1.7778 / 2 = 0.8889 of the screen,
		// and y = (1 - 0.8889) / 2 = 0.0556.
		res.SetViewport(1280, 640);
		Assert.Equal((0, 0.0556, 1, 0.8889), (cam.rect.x, Math.Round(cam.rect.y, 4), cam.rect.width, Math.Round(cam.rect.height, 4)));
		// 960 by 720 is 4:3, narrower than 16:9. The width is 1.3333 / 1.7778 = 0.75, and x = (1 -
		// 0.75) / 2 = 0.125.
		res.SetViewport(960, 720);
		Assert.Equal((0.125f, 0, 0.75f, 1), (cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height));

		// The speed effect shows from speed 5 (stage 2) with its render queue set.
		Do("click StartButton");
		// The loop waits up to 120 s for the speed to reach 5, so a run that never speeds up
		// cannot hang the test.
		for (int i = 0; i < 120 && Game.speed < 5; i++) Do("wait 1");
		Assert.Equal(3100, Find("jiasuEffect").GetComponent<Renderer>().sharedMaterial.renderQueue);
	}

	[Fact]
	public void ExitEndsTheProgram()
	{
		Load();
		Do("wait 0.5", "click ExitBtn");
		// After the quit request, game time stops, so a second of waiting leaves Time.time
		// unchanged.
		float time = Time.time;
		Do("wait 1");
		Assert.True(Application.quitRequested);
		Assert.Equal(time, Time.time);
	}
}
