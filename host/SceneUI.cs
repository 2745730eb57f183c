// Scene, UI part: the NGUI panels under the UI Root, with the names and paths the scripts look up.
// Panels that slide in rest off screen where their tweens send them back: EndPanel and ResPanel at world
// y -2, PausePanel at y 2; the toolbar's left column at world x -2.
using DG.Tweening;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Builds every panel under the UI Root (Make parents a path with no '/' to the Root) in local
	/// units, 360 to one world unit, so the 1280 x 720 screen spans local x ±640, y ±360. Load
	/// calls it before Wire, which finds these buttons by path and makes only those missing, and
	/// before SetFields, which looks them up by the same paths; renaming a node here means renaming
	/// it in Wiring and the setters too.
	/// </summary>
	static void BuildUI()
	{
		// SetUIFields gives this camera to ShakeCamera and SetRunFields to TouchManager, so both
		// must run after this.
		Make("Camera", typeof(Camera), typeof(SetResolution), typeof(ShakeCamera));
		BuildBackground();

		// Menu: MemuPanelCon lays out and slides its buttons itself.
		Make("MemuPanel", typeof(UIPanel), typeof(MemuPanelCon));
		Make("MemuPanel/backGroud", Spr);
		Make("MemuPanel/FKJTObj", typeof(SkeletonAnimation));
		// StartButton sits 60 below the centre (world y about -0.17); the other menu buttons start
		// at the panel's origin.
		Make("MemuPanel/StartButton", 0, -60, Btn);
		foreach (string b in new[] { "likeButton", "shopButton", "mallButton", "rankButton", "helpButton", "getCoinBtn", "ExitBtn" }) Make("MemuPanel/" + b, Btn);
		Make("MemuPanel/MisButton", Spr);
		Make("MemuPanel/MisButton/buttonOn", Btn);
		Make("MemuPanel/MisButton/buttonOff", Btn);
		Make("MemuPanel/btnMask", Spr);
		Make("MemuPanel/JiangliPanel", typeof(UIPanel));
		Label("MemuPanel/JiangliPanel/JiangliText", 0, 40, "+200");
		Make("MemuPanel/BaiduLoginBtn");
		// SetUIFields hides SwicthBtn and ModifyBtn, so LoginBtn is the only one of the three
		// active at start.
		foreach (string b in new[] { "LoginBtn", "SwicthBtn", "ModifyBtn" }) Make("MemuPanel/BaiduLoginBtn/" + b, Btn);

		// The coin balance (GameController.SpeedLabel) and the coin page's button, always on screen.
		Make("CoinBar", 500, 320, Spr);
		Make("CoinBar/CoinLabel", Lbl);
		Make("CoinBar/AddCoinBtn", 80, 0, Btn);

		// The run: the player is made here by GameController; ToolBarPanel must be Gamepanel's sibling.
		Make("Gamepanel", typeof(UIPanel));
		Make("Gamepanel/BounsSprite", 100, 150, typeof(UISprite), typeof(BounsAdd));
		Make("Gamepanel/SceneFlash", Spr);
		Make("Gamepanel/ScoreBar", Spr);
		// SetUIFields gives this Renderer a material named "jiasu" and sets UIRenderQueue to 3100.
		Make("Gamepanel/jiasuEffect", 0, 200, typeof(UISprite), typeof(Renderer), typeof(UIRenderQueue));
		Make("Gamepanel/MapInfo", Lbl);
		Make("Gamepanel/FpsLabel", -600, 330, typeof(UILabel), typeof(Fps));
		Make("Gamepanel/CacheTest", typeof(CacheTest));
		// mask1 and mask2 have no BoxCollider; Wire adds their onClick and SetUIFields hides both.
		Make("Gamepanel/mask1", typeof(UIPanel), typeof(UISprite), typeof(UIButton));
		Make("Gamepanel/mask2", typeof(UIPanel), typeof(UISprite), typeof(UIButton));
		Make("Gamepanel/CountZero", typeof(UISprite), typeof(CountZero));
		foreach (string n in new[] { "Three", "Two", "One", "Go" }) Make("Gamepanel/CountZero/" + n, Spr);

		Make("ToolBarPanel", typeof(UIPanel), typeof(ToolBarControll));
		Make("ToolBarPanel/Top");
		// Top has no offset, so at local y 400 the pause button and both labels are at world y
		// 1.11, outside Show's |y| < 1 test; Show lists StarLabel and DisLabel only once something
		// moves Top down.
		Make("ToolBarPanel/Top/PauseBtn", 580, 400, Btn);
		Label("ToolBarPanel/Top/StarLabel", -200, 400, "0");
		Label("ToolBarPanel/Top/DisLabel", 0, 400, "0");
		// Local x -720 is world x -2, past the left edge at -1.78, so the column and its three
		// buttons start off screen.
		Make("ToolBarPanel/Left", -2 * UnitsPerWorld, 0);
		// Each tuple is an item, its price label's text and its button's y; the names MagnetBtn,
		// ShieldBtn and GodBtn must match the Wiring rows and SetUIFields' lookups.
		foreach (var (item, price, y) in new[] { ("Magnet", "10", 150f), ("Shield", "100", 0f), ("God", "800", -150f) })
		{
			string b = "ToolBarPanel/Left/" + item + "Btn";
			Make(b, 60, y, Btn);
			Label(b + "/" + item + "Price", 0, -40, price);
			Make(b + "/" + item + "Time", Lbl);
			Make(b + "/" + item + "Mask", Spr);
		}
		Make("ToolBarPanel/Left/ShieldBtn/ShieldEffect", Fx);

		// Revive, end and pause panels.
		Make("ResPanel", 0, -2 * UnitsPerWorld, typeof(UIPanel), typeof(ResPanel));
		Make("ResPanel/BG", Spr);
		Make("ResPanel/BG/DistanceSpr", Spr);
		Make("ResPanel/BG/GapLabel", Lbl);
		Make("ResPanel/ResButton", -150, -150, Btn);
		Make("ResPanel/TvButton", 150, -150, typeof(UISprite), typeof(BoxCollider), typeof(UIButton), typeof(DOTweenAnimation));
		Make("ResPanel/ResCloseBtn", 300, 200, Btn);
		// AwakeBtn and AwakeClose are not built here; Wire makes them from their Wiring rows under
		// this panel.
		Make("ResPanel/AwardPanel", typeof(UIPanel));
		Label("ResPanel/AwardPanel/AwardText", 0, 40, "+200");

		// EndPanel also starts at world y -2; DataCon/RankButton comes from Wire, not from here.
		Make("EndPanel", 0, -2 * UnitsPerWorld, typeof(UIPanel), typeof(EndPanelEffect));
		Make("EndPanel/Role", typeof(SkeletonAnimation));
		Make("EndPanel/DataCon");
		Make("EndPanel/DataCon/Figures", typeof(UIWidget));
		// SetUIFields hands these five labels to EndPanelEffect in this order as distance, stars,
		// gold, best and score.
		foreach (string n in new[] { "Distance", "Stars", "Gold", "Best", "Score" }) Make("EndPanel/DataCon/Figures/" + n, Lbl);
		Make("EndPanel/DataCon/Figures/CubeSprite", Spr);
		Make("EndPanel/DataCon/NewRecord", Spr);
		Make("EndPanel/DataCon/ButtonCon", 0, -250);
		foreach (string b in new[] { "ExitButton", "ResetButton", "HomeButton" }) Make("EndPanel/DataCon/ButtonCon/" + b, Btn);
		Make("EndPanel/Chest", typeof(UIPanel), typeof(Chest));
		Make("EndPanel/Chest/Box", Btn);
		Make("EndPanel/Chest/Box/Begin", Spr);
		Make("EndPanel/Chest/Box/After", Spr);
		Make("EndPanel/Chest/BoxOpen1", Fx);
		Make("EndPanel/Chest/Flash", Spr);
		Make("EndPanel/Chest/ShowPanel");
		Make("EndPanel/Chest/ShowPanel/Award", Spr);

		// At world y 2 PausePanel rests above the screen; SoundOff is hidden later, so only
		// SoundOn is active at start.
		Make("PausePanel", 0, 2 * UnitsPerWorld, typeof(UIPanel));
		foreach (string b in new[] { "ResumeBtn", "HomeBtn", "RestartBtn", "SoundOn", "SoundOff" }) Make("PausePanel/" + b, Btn);

		// Help pages; HelpPanel hides itself when it wakes.
		Make("HelpPanel", typeof(UIPanel), typeof(HelpPanel));
		// SetUIFields hides Page0 to Page5 and passes the same six, in order, to
		// HelpPanel.helpTexture; LeftBtn, RightBtn and CloseButton come from Wire.
		for (int i = 0; i < 6; i++) Make("HelpPanel/Page" + i, typeof(UITexture));

		// The cut scene at the start of a run.
		Make("CutScencePanel", typeof(UIPanel), typeof(CutScences));
		Make("CutScencePanel/Eagle", -800, -100, Spr);
		foreach (var (n, x) in new[] { ("BaJie", -300f), ("ZiXia", 0f), ("Tangshen", 300f) })
		{
			// Each figure starts at local y -500 (world -1.39, below the screen) and its
			// endValueV3 keeps its x with y -200; for ZiXia, (0, -500) to (0, -200), world y
			// -0.56, over 0.8 seconds.
			DOTweenAnimation a = Make("CutScencePanel/" + n, x, -500, typeof(UISprite), typeof(DOTweenAnimation)).GetComponent<DOTweenAnimation>();
			a.endValueV3 = new Vector3(x, -200, 0);
			a.duration = 0.8f;
		}

		// Shop: ShopManager wires the tabs and back buttons itself (UIEventListener).
		Make("ShopPanel", typeof(ShopManager));
		Make("ShopPanel/bg", Spr);
		foreach (string tab in new[] { "rolebt", "cubebt", "propsbt" })
		{
			Make("ShopPanel/bg/" + tab, typeof(UISprite), typeof(BoxCollider));
			// Each tab sprite's TweenScale runs from 0.8 over 0.2 seconds and is disabled at
			// build, so it plays only once something enables it.
			TweenScale ts = Make("ShopPanel/bg/" + tab + "/Sprite", typeof(UISprite), typeof(TweenScale)).GetComponent<TweenScale>();
			ts.from = new Vector3(0.8f, 0.8f, 0.8f);
			ts.duration = 0.2f;
			ts.enabled = false;
		}
		foreach (string b in new[] { "backbt", "backbt2", "backbt3" }) Make("ShopPanel/bg/" + b, typeof(UISprite), typeof(BoxCollider));
		Make("ShopPanel/bg/Panel", typeof(UIPanel), typeof(UIScrollView));
		// The Grid must exist before Wire, which makes one buy button under it for each ShopItems
		// entry.
		Make("ShopPanel/bg/Panel/Grid", typeof(UIGrid));
		Make("ShopPanel/bg/coin", Spr);
		Make("ShopPanel/bg/coin/Label", Lbl);

		// At local y -420 (world -1.17) the trigger sits 60 below the screen's bottom edge; its
		// 4000-unit width is in local units.
		Box(Make("BottomFence", 0, -420), 0, 0, 4000, 40, true);
	}

	// BG: two strips per layer, 1280 apart, as BGMoveController.ResetViewPos puts them.
	static void BuildBackground()
	{
		// BackView is a single texture; DistantView and BottomView each hold View1 and View2, and
		// BottomView's pair sits 300 below the centre.
		Make("BG", typeof(BGMoveController));
		Make("BG/BackView", typeof(UITexture));
		Make("BG/DistantView");
		Make("BG/DistantView/View1", typeof(UITexture));
		Make("BG/DistantView/View2", 1280, 0, typeof(UITexture));
		Make("BG/BottomView");
		Make("BG/BottomView/View1", 0, -300, typeof(UITexture));
		Make("BG/BottomView/View2", 1280, -300, typeof(UITexture));
	}

	static void SetUIFields()
	{
		// This runs after Wire, since HelpPanel/CloseButton exists only once Wire has made it;
		// each object hidden here keeps its own inactive flag, so it stays hidden when Load
		// activates the UI Root.
		Hide("MemuPanel/MisButton/buttonOff", "MemuPanel/btnMask", "MemuPanel/BaiduLoginBtn/SwicthBtn", "MemuPanel/BaiduLoginBtn/ModifyBtn",
			"Gamepanel/SceneFlash", "Gamepanel/mask1", "Gamepanel/mask2", "EndPanel/DataCon/NewRecord", "EndPanel/Chest",
			"PausePanel/SoundOff", "HelpPanel/CloseButton", "CutScencePanel");
		foreach (GameObject page in Nodes("HelpPanel/Page", 6)) page.SetActive(false);

		ShakeCamera shake = C<ShakeCamera>("Camera");
		shake.cam = C<Camera>("Camera");

		BGMoveController bg = C<BGMoveController>("BG");
		bg._myGameObeject = Node("BG");
		// Each set holds three empty textures named for the back, distant and bottom layers; no
		// pixels are loaded.
		bg.bg1 = new[] { new Texture2D { name = "bg1_back" }, new Texture2D { name = "bg1_distant" }, new Texture2D { name = "bg1_bottom" } };
		bg.bg2 = new[] { new Texture2D { name = "bg2_back" }, new Texture2D { name = "bg2_distant" }, new Texture2D { name = "bg2_bottom" } };

		MemuPanelCon menu = C<MemuPanelCon>("MemuPanel");
		menu.likeButton = Node("MemuPanel/likeButton").transform;
		menu.MisButton = Node("MemuPanel/MisButton").transform;
		menu.shopButton = Node("MemuPanel/shopButton").transform;
		menu.mallButton = Node("MemuPanel/mallButton").transform;
		menu.rankButton = Node("MemuPanel/rankButton").transform;
		menu.helpButton = Node("MemuPanel/helpButton").transform;
		menu.backGroud = Node("MemuPanel/backGroud").transform;
		menu.buttonOn = Node("MemuPanel/MisButton/buttonOn");
		menu.buttonOff = Node("MemuPanel/MisButton/buttonOff");
		menu.JiangliPanel = Node("MemuPanel/JiangliPanel");
		menu.getCoinBtn = C<UIButton>("MemuPanel/getCoinBtn");
		menu.FKJTObj = Node("MemuPanel/FKJTObj");
		// FKJTObj and FKJJJTTT point at the same menu object, one as the GameObject and one as its
		// SkeletonAnimation.
		menu.FKJJJTTT = C<SkeletonAnimation>("MemuPanel/FKJTObj");
		menu.btnMask = Node("MemuPanel/btnMask");
		menu.StartButton = C<UIButton>("MemuPanel/StartButton");

		BounsAdd bouns = C<BounsAdd>("Gamepanel/BounsSprite");
		bouns.Bouns = Node("Prefabs/Bouns");
		C<Renderer>("Gamepanel/jiasuEffect").sharedMaterial = new Material { name = "jiasu" };
		C<UIRenderQueue>("Gamepanel/jiasuEffect").renderQueue = 3100;
		// Three, Two, One and Go go to TreeSp, TwoSp, OneSp and ZeroSp in that order.
		CountZero count = C<CountZero>("Gamepanel/CountZero");
		(count.TreeSp, count.TwoSp, count.OneSp, count.ZeroSp) = (C<UISprite>("Gamepanel/CountZero/Three"), C<UISprite>("Gamepanel/CountZero/Two"),
			C<UISprite>("Gamepanel/CountZero/One"), C<UISprite>("Gamepanel/CountZero/Go"));

		ToolBarControll bar = C<ToolBarControll>("ToolBarPanel");
		bar.toolBarTopTran = Node("ToolBarPanel/Top").transform;
		bar.toolBarLeftTran = Node("ToolBarPanel/Left").transform;
		(bar.mangetBtn, bar.shliedBtn, bar.godBtn) = (C<UIButton>("ToolBarPanel/Left/MagnetBtn"), C<UIButton>("ToolBarPanel/Left/ShieldBtn"), C<UIButton>("ToolBarPanel/Left/GodBtn"));
		(bar.mangetLabel, bar.shliedLabel, bar.godLabel) = (C<UILabel>("ToolBarPanel/Left/MagnetBtn/MagnetPrice"), C<UILabel>("ToolBarPanel/Left/ShieldBtn/ShieldPrice"), C<UILabel>("ToolBarPanel/Left/GodBtn/GodPrice"));
		(bar.mangetTimeLabel, bar.shliedTimeLabel, bar.godTimeLabel) = (C<UILabel>("ToolBarPanel/Left/MagnetBtn/MagnetTime"), C<UILabel>("ToolBarPanel/Left/ShieldBtn/ShieldTime"), C<UILabel>("ToolBarPanel/Left/GodBtn/GodTime"));
		(bar.mask1, bar.mask2, bar.mask3) = (C<UISprite>("ToolBarPanel/Left/MagnetBtn/MagnetMask"), C<UISprite>("ToolBarPanel/Left/ShieldBtn/ShieldMask"), C<UISprite>("ToolBarPanel/Left/GodBtn/GodMask"));
		bar.ShiledButtonEffect = Node("ToolBarPanel/Left/ShieldBtn/ShieldEffect");
		bar.mangetBtn.enabled = bar.shliedBtn.enabled = bar.godBtn.enabled = false; // off until the column slides in

		ResPanel res = C<ResPanel>("ResPanel");
		(res.resButton, res.wtvButton, res.cloButton) = (C<UIButton>("ResPanel/ResButton"), C<UIButton>("ResPanel/TvButton"), C<UIButton>("ResPanel/ResCloseBtn"));
		res.disLabel = C<UILabel>("ResPanel/BG/GapLabel");
		res.awardPanel = Node("ResPanel/AwardPanel");
		// The TV button's tween scales to one over 0.5 seconds with isIndependentUpdate, which in
		// DOTween runs it on unscaled time, so it still plays while Time.timeScale is 0.
		DOTweenAnimation shakeTv = C<DOTweenAnimation>("ResPanel/TvButton");
		(shakeTv.animationType, shakeTv.endValueV3, shakeTv.duration, shakeTv.isIndependentUpdate) = (DOTweenAnimationType.Scale, Vector3.one, 0.5f, true);

		EndPanelEffect end = C<EndPanelEffect>("EndPanel");
		end.hightScoretran = Node("EndPanel/DataCon/NewRecord").transform;
		(end.distantlabel, end.behavalabel, end.goldlabel, end.hightlabel, end.scorelabel) = (C<UILabel>("EndPanel/DataCon/Figures/Distance"),
			C<UILabel>("EndPanel/DataCon/Figures/Stars"), C<UILabel>("EndPanel/DataCon/Figures/Gold"), C<UILabel>("EndPanel/DataCon/Figures/Best"), C<UILabel>("EndPanel/DataCon/Figures/Score"));
		end.cubeSprite = C<UISprite>("EndPanel/DataCon/Figures/CubeSprite");
		end.ChestObj = Node("EndPanel/Chest");
		end.EndWidget = C<UIWidget>("EndPanel/DataCon/Figures");
		end.SkeletonAniCon = C<SkeletonAnimation>("EndPanel/Role");

		Chest chest = C<Chest>("EndPanel/Chest");
		chest.ChestObj = Node("EndPanel/Chest/Box");
		chest.ShowPanelObj = Node("EndPanel/Chest/ShowPanel");
		chest.awardSprite = C<UISprite>("EndPanel/Chest/ShowPanel/Award");
		chest.BoxOpen1 = Node("EndPanel/Chest/BoxOpen1");
		chest.sharkSceen = C<UISprite>("EndPanel/Chest/Flash");
		chest.BoxOpenBegin = Node("EndPanel/Chest/Box/Begin");
		chest.BoxOpenAfter = Node("EndPanel/Chest/Box/After");

		// CloseButton is the button Wire made from its Wiring row and Hide deactivated above.
		HelpPanel help = C<HelpPanel>("HelpPanel");
		help.helpTexture = Nodes("HelpPanel/Page", 6);
		help.CloseButton = C<UIButton>("HelpPanel/CloseButton");

		CutScences cut = C<CutScences>("CutScencePanel");
		(cut.EagleObj, cut.BaJieObj, cut.ZiXiaObj, cut.TangshenObj) = (Node("CutScencePanel/Eagle").transform, Node("CutScencePanel/BaJie").transform,
			Node("CutScencePanel/ZiXia").transform, Node("CutScencePanel/Tangshen").transform);

		// Each tab's scale tween, when done, shrinks the other tabs (ShopManager.FinishScale).
		ShopManager shop = C<ShopManager>("ShopPanel");
		foreach (string tab in new[] { "rolebt", "cubebt", "propsbt" })
		{
			// t is declared inside the loop, so each lambda keeps its own tab, and FinishScale
			// gets the tab whose sprite's tween finished.
			GameObject t = Node("ShopPanel/bg/" + tab);
			C<TweenScale>("ShopPanel/bg/" + tab + "/Sprite").onFinished.Add(new EventDelegate(() => shop.FinishScale(t)));
		}
	}
}
