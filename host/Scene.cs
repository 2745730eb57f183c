// Scene: the game's scene, built in code as Unity would load it (Unity is not here).
//
//   Scene.Load(prefsPath)  unloads whatever is loaded (Engine.Unload), opens the PlayerPrefs file, builds every
//                          object with its components and fields, wakes them in the scene's order and runs the
//                          first frame (every Start). Tests call it once per test with their own prefs file.
//   Scene.Root             the NGUI root ("UI Root", scaled 2/720 for the 1280 x 720 layout).
//   Scene.Pool             the PoolManager pool "SpawnPool" (MapAnchor/RunManager/MapView) that holds the map's objects.
//
// Layout (UI Root local units; world = local x 2/720): the map (MapAnchor/RunManager/MapView, the pool) and
// the touch grid (MapAnchor/RunManager/TouchManager) share one frame: column c, row r is the cell at (90c, 90r),
// pivot at its bottom-left (see ScenePool.cs). Prefabs are objects under the top-level "Prefabs", which is
// never active. Files: Scene.cs (loading, helpers, managers, button wiring), SceneUI.cs (panels),
// ScenePool.cs (map, pool prefabs, player).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

public static partial class Scene
{
	public static GameObject Root;
	public static SpawnPool Pool;

	static readonly Dictionary<string, GameObject> tops = new Dictionary<string, GameObject>();
	static readonly Type[] Btn = { typeof(UISprite), typeof(BoxCollider), typeof(UIButton) };
	static readonly Type[] Spr = { typeof(UISprite) };
	static readonly Type[] Lbl = { typeof(UILabel) };
	static readonly Type[] Fx = { typeof(ParticleSystem) };
	const float UnitsPerWorld = 360f;

	public static void Load(string prefsPath)
	{
		Engine.Unload();
		ResetStatics();
		PlayerPrefs.Open(prefsPath);
		tops.Clear();

		Top("Prefabs");               // assets: never active, copied by Instantiate and the pool
		Root = Top("UI Root");
		Root.transform.localScale = Vector3.one / UnitsPerWorld;
		BuildPrefabs();
		BuildRun();                   // RunManager is added before GameController, so it starts first
		BuildManagers();
		BuildUI();
		Wire();
		SetFields();

		// The scene's wake order: the pool, then GameController before GameAttribute, then the UI.
		GameObject map = tops["MapView"];
		map.SetActive(true);
		map.transform.parent = Node("MapAnchor/RunManager").transform;
		map.transform.localPosition = Vector3.zero;
		foreach (string name in new[] { "GameController", "GameAttribute", "AudioManager", "SDKMgr", "IAPManager", "Vungle", "GameCenter", "Inventory", "UI Root" })
			tops[name].SetActive(true);
		Engine.Frame();
	}

	// A new launch: the game's static fields hold nothing from an earlier load.
	static void ResetStatics()
	{
		foreach (Type t in typeof(GameController).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (t.IsGenericTypeDefinition || f.IsLiteral) continue;
				if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
				else if (f.GetValue(null) is IDictionary d) d.Clear();
			}
	}

	// --- helpers -------------------------------------------------------------------------------------------

	// A top-level object, built inactive; Load wakes it.
	static GameObject Top(string name, params Type[] types)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		tops[name] = go;
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	// An object by path: "Top/child/..." for a top-level object, else relative to the UI Root.
	static GameObject Node(string path)
	{
		int cut = path.IndexOf('/');
		string head = cut < 0 ? path : path.Substring(0, cut);
		if (tops.TryGetValue(head, out GameObject top)) return cut < 0 ? top : top.transform.Find(path.Substring(cut + 1)).gameObject;
		return Root.transform.Find(path).gameObject;
	}

	static T C<T>(string path) where T : Component { return Node(path).GetComponent<T>(); }

	// Makes the last part of the path under the object the rest names (the UI Root when there is no '/').
	static GameObject Make(string path, params Type[] types) { return Make(path, 0, 0, types); }
	static GameObject Make(string path, float x, float y, params Type[] types)
	{
		int cut = path.LastIndexOf('/');
		var go = new GameObject(path.Substring(cut + 1));
		go.transform.parent = (cut < 0 ? Root : Node(path.Substring(0, cut))).transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static UILabel Label(string path, float x, float y, string text)
	{
		UILabel l = Make(path, x, y, Lbl).GetComponent<UILabel>();
		l.text = text;
		return l;
	}

	static BoxCollider Box(GameObject go, float cx, float cy, float sx, float sy, bool trigger)
	{
		BoxCollider b = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		b.center = new Vector3(cx, cy, 0);
		b.size = new Vector3(sx, sy, 1);
		b.isTrigger = trigger;
		return b;
	}

	static void Hide(params string[] paths) { foreach (string p in paths) Node(p).SetActive(false); }

	static GameObject[] Nodes(string prefix, int count) { return Enumerable.Range(0, count).Select(i => Node(prefix + i)).ToArray(); }

	// The one live component of that type outside the prefabs (a button's target).
	static MonoBehaviour Target(string typeName)
	{
		Type type = typeof(GameController).Assembly.GetType(typeName);
		foreach (GameObject go in Engine.Objects)
		{
			Transform t = go.transform;
			while (t.parent != null) t = t.parent;
			if (t.gameObject != tops["Prefabs"] && go.GetComponent(type) is MonoBehaviour m) return m;
		}
		throw new InvalidOperationException("no " + typeName + " in the scene");
	}

	// --- the game's managers (top-level objects) -------------------------------------------------------------

	static void BuildManagers()
	{
		Top("GameController", typeof(GameController), typeof(SetFPS));
		Top("GameAttribute", typeof(GameAttribute));
		Top("AudioManager", typeof(AudioSource), typeof(AudioManager));
		Make("AudioManager/Music", typeof(AudioSource));
		Top("SDKMgr", typeof(SDKMgr));
		Top("IAPManager", typeof(IAPManager));
		Top("Vungle", typeof(VungleInterface));
		Top("GameCenter", typeof(GameCenter));

		// The NGUI example inventory: a database of a few items, equipped at start and at random on click.
		Top("Inventory", typeof(InvDatabase), typeof(InvEquipment), typeof(EquipItems));
		Make("Inventory/EquipRandom", typeof(BoxCollider), typeof(EquipRandomItem));
		for (int i = 0; i < 4; i++) C<InvDatabase>("Inventory").items.Add(new InvBaseItem { id = i, minItemLevel = 1 + i, maxItemLevel = 5 + i });
		C<EquipItems>("Inventory").itemIDs = new[] { 0, 2 };
		C<EquipRandomItem>("Inventory/EquipRandom").equipment = C<InvEquipment>("Inventory");
	}

	// Clips are named as the code plays them; nothing is heard.
	static readonly string[] FxClips = {
		"buttonfx", "Button", "Eaglefx", "ClosepanFx", "rebirthfx", "deathFx", "DieDown", "good", "great", "perfect",
		"ChangScreen", "JumpFx", "StartFx", "spriStarfx", "mangetSound", "shlied", "GodSpeed", "ClickStar", "02-D3",
		"shopbtnfx", "BrokeJilu", "CountZerofx", "OpenBox", "bomb", "MissWaring", "rockFx", "SpikeBroke", "combofx" };

	static void SetFields()
	{
		GameController gc = C<GameController>("GameController");
		gc.MemuPanel = C<UIPanel>("MemuPanel");
		gc.Gamepanel = C<UIPanel>("Gamepanel");
		gc.EndPanel = C<UIPanel>("EndPanel");
		gc.ResPanel = C<UIPanel>("ResPanel");
		gc.PausePanel = C<UIPanel>("PausePanel");
		gc.HelpPanel = C<UIPanel>("HelpPanel");
		gc.CutScencePanel = C<UIPanel>("CutScencePanel");
		gc.StarLabel = C<UILabel>("ToolBarPanel/Top/StarLabel");
		gc.DisLabel = C<UILabel>("ToolBarPanel/Top/DisLabel");
		gc.SpeedLabel = C<UILabel>("CoinBar/CoinLabel");
		gc.ToolBar = Node("ToolBarPanel");
		gc.pauseBtn = Node("ToolBarPanel/Top/PauseBtn");
		gc.startBtn = Node("MemuPanel/StartButton");
		gc.BounsSprite = C<UISprite>("Gamepanel/BounsSprite");
		gc.mask1 = Node("Gamepanel/mask1");
		gc.mask2 = Node("Gamepanel/mask2");
		gc.combo1 = Node("Prefabs/Good");
		gc.combo2 = Node("Prefabs/Great");
		gc.combo3 = Node("Prefabs/Perfect");
		gc.playerPref = Nodes("Prefabs/Player", 5);
		gc.platerPos = new Vector3(-330, 150, 1750) / UnitsPerWorld;
		gc.scenceChangeTex = C<UISprite>("Gamepanel/SceneFlash");
		gc.ShowScoreBar = Node("Gamepanel/ScoreBar");
		C<SetFPS>("GameController").fpsTarget = 60;

		AudioManager am = C<AudioManager>("AudioManager");
		am.fxClip = FxClips.Select(n => new AudioClip { name = n }).ToArray();
		am.musicClip = new[] { new AudioClip { name = "BG1" }, new AudioClip { name = "BG2" } };
		am.audioSpwan = C<SpawnPool>("MapView");
		am.musicAudio = C<AudioSource>("AudioManager/Music");
		am.misButton = C<UIButton>("MemuPanel/MisButton/buttonOn");
		am.pauseMisOnButton = C<UIButton>("PausePanel/SoundOn");
		am.pauseMisOffButton = C<UIButton>("PausePanel/SoundOff");

		SetUIFields();
		SetRunFields();
	}

	// Each button's UIButton calls the method it stands for in the game ("path Type Method"); a missing
	// button is made here. Buttons that the scripts wire themselves (UIEventListener) are built bare.
	static readonly string[] Wiring = {
		"MemuPanel/StartButton GameController StartBtnClik",
		"MemuPanel/mallButton ShopManager OnClickShopButton",
		"MemuPanel/shopButton ShopManager ShowBuyCoinPage",
		"MemuPanel/likeButton GameCenter OnClickCommentButton",
		"MemuPanel/rankButton GameCenter OnClickRankButton",
		"MemuPanel/helpButton GameController OpenHelpPanel",
		"MemuPanel/MisButton/buttonOn AudioManager SetVolume",
		"MemuPanel/MisButton/buttonOff AudioManager OpenVolume",
		"MemuPanel/getCoinBtn VungleInterface OnClickPlaylAdMemu",
		"MemuPanel/JiangliPanel/AwardBtn MemuPanelCon clickAwadeBtn",
		"MemuPanel/JiangliPanel/JiangliClose MemuPanelCon jinagliAwadeClose",
		"MemuPanel/BaiduLoginBtn/LoginBtn MemuPanelCon BaiduLogin",
		"MemuPanel/BaiduLoginBtn/SwicthBtn MemuPanelCon BaiduSwitch",
		"MemuPanel/BaiduLoginBtn/ModifyBtn MemuPanelCon BaiduModify",
		"MemuPanel/ExitBtn GameController ExitGame",
		"CoinBar/AddCoinBtn ShopManager ShowBuyCoinPage",
		"Gamepanel/mask1 GameController NewguiMask1BtnClick",
		"Gamepanel/mask2 GameController NewguiMask2BtnClick",
		"ToolBarPanel/Top/PauseBtn GameController PopupPausePanel",
		"ToolBarPanel/Left/MagnetBtn ToolBarControll BuyMagnetClick",
		"ToolBarPanel/Left/ShieldBtn ToolBarControll BuyShieldClick",
		"ToolBarPanel/Left/GodBtn ToolBarControll BuyGodClick",
		"PausePanel/ResumeBtn GameController PauseCloseClick",
		"PausePanel/HomeBtn GameController BackHome",
		"PausePanel/RestartBtn GameController PauseResetGame",
		"PausePanel/SoundOn AudioManager SetVolume",
		"PausePanel/SoundOff AudioManager OpenVolume",
		"ResPanel/ResButton ResPanel ClickResButton",
		"ResPanel/TvButton VungleInterface OnClickPlaylAd",
		"ResPanel/ResCloseBtn GameController initCloseButton",
		"ResPanel/AwardPanel/AwakeBtn ResPanel ClickAwakeBtn",
		"ResPanel/AwardPanel/AwakeClose ResPanel CloseAwakePanel",
		"EndPanel/DataCon/ButtonCon/ResetButton GameController ResetGame",
		"EndPanel/DataCon/ButtonCon/HomeButton GameController OverBackHome",
		"EndPanel/DataCon/RankButton GameCenter OnClickRankButton",   // the menu's is hidden by its Android layout
		"EndPanel/Chest/Box Chest OpenChest",
		"EndPanel/Chest/ShowPanel/TrialBtn Chest ImmeTrial",
		"HelpPanel/LeftBtn HelpPanel LeftButtonClick",
		"HelpPanel/RightBtn HelpPanel RightButtonClick",
		"HelpPanel/CloseButton HelpPanel CloseHelpPanel",
		"CutScencePanel/SkipBtn GameController CloseCutScences",
	};

	static void Wire()
	{
		foreach (string row in Wiring)
		{
			string[] w = row.Split(' ');
			GameObject go = Root.transform.Find(w[0])?.gameObject ?? Make(w[0], Btn);
			go.GetComponent<UIButton>().onClick.Add(new EventDelegate(Target(w[1]), w[2]));
		}
		// One buy button per role, cube skin and coin pack; the item's name is what it buys.
		ShopManager shop = C<ShopManager>("ShopPanel");
		foreach (string item in ShopItems)
		{
			GameObject go = Make("ShopPanel/bg/Panel/Grid/" + item, Btn);
			go.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => shop.OnClickBuyButton(go)));
		}
	}

	static readonly string[] ShopItems = {
		"defaultrole", "defaultrole1", "defaultrole2", "defaultrole3", "defaultrole4",
		"defaultcube", "defaultcube0", "defaultcube01", "defaultcube2", "defaultcube3", "defaultcube4", "defaultcube5", "defaultcube6",
		"coins1", "coins2", "coins3" };
}
