/*
 * Drives a side-scrolling level by moving its own transform left each frame, taking TravelDistance
 * from that position and spawning pooled cubes column by column ahead of it. Awake creates the
 * caches and fetches the pool. Start then loads text maps from Resources into MapCache and builds
 * 30 StageConfig entries of speed, part counts and map indices. MapManager walks those stages,
 * picks a map per part, and turns every 8 characters of its text into one column of cubes. The
 * remaining public methods shift, rebuild or clear the spawned objects for map start, restart,
 * resurrection and god mode, and share the counters MapManager uses.
 */
using UnityEngine;
using System.Collections;

//保存stage配置
public class RunManager : MonoBehaviour
{																		//跑动管理脚本
	//*************************************成员说明*************************************************
	//公有变量
	//		CubeQueue			方块队列,游戏主要素材
	//		MapView				地图视图,只能生成背景方块
	//		EditorMapView		地图编辑视图,整个地图的样板,不可生成背景方块
	//		MapEditorIsEnable	编辑地图视图是否可用
	//		GameIsPlaying		游戏是否已运行
	//		TravelDistance		已行走距离,系统行走过程中依靠此值更新动态部分
	//		GameStage			游戏阶段,根据此值对方块大小、生成方式等进行操控
	//		SpeedStage			速度阶段,根据此值对速度大小进行操控
	//		MapRefalshDistance	地图刷新距离
	//		MapRefalshAmount	地图刷新数量
	//		DepthCount			默认深度控制
	//		MapPages			地图阶段数
	//		DepthCountPast		过去的深度控制
	//		TypeCreate			生成出来的Item类型
	//
	//私有变量
	//		myTransform			对象自身
	//		localTransform		局部变量
	//		SpawnPool			生成方块缓存
	//		LocalMapLength		局部地图长度
	//		LocalMapRefalshAmount局部地图刷新数量
	//		MapInfo				地图信息
	//		MapName				地图名称（特定用途，不适合访问）
	//		MapFilePath			当前地图文件路径
	//		StageConfigCache	游戏阶段配置缓存器
	//		MapCache			地图缓存器	
	//
	//系统变量
	//		DefaultMapName		默认地图名称
	//		PrefabsInfo			预设体信息，对预设体预制体名、识别符和池进行整合
	//		mapsIncentivesName	激励地图名，包括冲刺、激励和回归地图
	//
	//*************************************函数说明*************************************************
	//Call():				返回RunManager单例，供外部访问
	//Awake():				单例赋值并初始化
	//Start():				用于赋值
	//ScriptInitialize():	初始化RunManager变量
	//ScriptFunctionInitialize:	脚本功能部分初始化
	//StageConfigInitialize:	游戏阶段部分初始化
	//MapCacheAdd():			地图缓存部分初始化
	//MapManager():			地图管理函数
	//changeSpeed():			改变速度
	//Update():				每帧函数
	//Play():				除了GameOver以外游戏状态改变时所触发的事件
	//MapChangeCubeRefresh():	地图换皮
	//ResurrectionMapRefresh():	复活地图更新
	//MapStart():			地图刷新距离归0，并使全部物件复位以对齐
	//MapRestart()			地图重置
	//


	//系统变量
	public string DefaultMapName = "MapFile";
	/// <summary>
	/// Each row is the tag given to the spawned object, the map character that selects it, and the
	/// pool prefab to spawn. MapManager scans the first PrefabsAmount rows, so the 21 rows here
	/// must match the 21 set in ScriptInitialize. The menu ground uses row 3 ("GroundCube", 'f',
	/// "BaseCube").
	/// </summary>
	public object[,] PrefabsInfo = new object[,]
	{
		//预设体预制体名、识别符和池
		{"AddedCube",		'a', "BaseCube"},
		{"GuidedCube1",		'c', "GuidedCube1"},
		{"GuidedCube2",		'd', "GuidedCube2"},
		
		{"GroundCube",		'f', "BaseCube"},
		{"BaseCube",		'g', "BaseCube"},
		{"ShakeCube03",		'h', "BaseCube"},
		{"ShakeCube05",		'i', "BaseCube"},
		{"ShakeCube10",		'j', "BaseCube"},
		{"TransCube03",		'k', "BaseCube"},
		{"TransCube05",		'l', "BaseCube"},
		{"TransCube10",		'm', "BaseCube"},
		
		{"Star",			'q', "BaseCube"},
		{"SuperStar",		'r', "BaseCube"},
		{"Magnet",			's', "BaseCube"},
		{"Shield",			't', "BaseCube"},
		{"God",				'u', "BaseCube"},
		
		{"SpikeCube1",		'A', "SpikeCube1"},
		{"SpikeCube2",		'B', "SpikeCube2"},
		{"RockfallCube1",	'C', "BaseCube"},
		{"RockfallCube2",	'D', "BaseCube"},
		{"MissileCube",		'E', "MissileCube"}
	};
	/// <summary>
	/// Bounds the row scan of PrefabsInfo in MapManager; set to 21 in ScriptInitialize, the row
	/// count of PrefabsInfo.
	/// </summary>
	public int PrefabsAmount;
	string[] mapsIncentivesName = { "113208", "113201", "113202", "113204", "113205", "112201", "112202", "112203", "112205", "112206", "112207", "113203", "113206", "113207" };
	//生成控制
	public int GameStage = 0;
	//阶段控制
	public int StagePart = 0;
	//每个阶段的小段地图
	public int SpeedStage;
	//速度阶段
	public int LocalMapLength = 0;
	//地图长度计量
	Transform localTransform;
	//局部变量
	public float MapRefalshDistance;
	//地图刷新距离
	public int MapRefalshAmount;
	//地图刷新数量
	public int LocalMapRefalshAmount;
	//地图局部刷新
	public System.Collections.Queue cubeQueue;
	//生成方块队列
	int cubeType;
	//生成的方块类型
	private static RunManager CommunalRunManager;
	//单例变量
	public Transform myTransform;
	//对象自身
	public PathologicalGames.SpawnPool SpawnPool;
	//生成池
	public string MapInfo;
	//地图信息
	public string MapName;
	//地图名称
	public int MapPages;
	//地图页数
	public int DepthCount = 0;
	//默认深度控制
	public int DepthCountPast;
	//过去的深度控制
	private TouchManager TouchManagerCall;
	public int TypeCreate;
	//Item生成
	public string MapFilePath;
	//地图文件路径
	public GameObject BaseCube;
	/// <summary>
	/// ScriptInitialize replaces this with the child named "MapView", so a value set in the
	/// inspector does not survive Awake.
	/// </summary>
	public Transform MapView;
	//地图大模型空物体，目前为原鼠地图空物体，可测试用
	public Transform EditorMapView;
	//编辑地图视图
	public bool MapEditorIsEnable = false;	
	//使用编辑地图视图(可用于测试、调试、重置位置)
	public bool GameIsPlaying = false;
	//游戏是否已运行
	private System.Collections.Generic.List<StageConfig> StageConfigCache;
	//游戏阶段配置缓存器
	private System.Collections.Generic.List<Map> MapCache;
	//地图缓存器
	public float TravelDistance;
	//已行走距离
	public GameObject jiasuEffect;
	//加速动态文字
	public UILabel mapInfor;

	/// <summary>
	/// Only the first instance becomes the singleton, but every instance still runs
	/// ScriptInitialize.
	/// </summary>
	void Awake()
	{
		if (CommunalRunManager == null)
		{
			CommunalRunManager = this;
		}
		ScriptInitialize();
	}

	/// <summary>
	/// Returns null until some RunManager has run Awake.
	/// </summary>
	public static RunManager Call() { return CommunalRunManager; }

	// Use this for initialization
	void Start()
	{
		// Fetched in Start because Unity runs Start only after Awake has run on every active
		// object in the scene.
		TouchManagerCall = TouchManager.Call();
		ScriptFunctionInitialize();
	}

	/// <summary>
	/// Puts counters and references into their starting state; MapRestart repeats most of these
	/// assignments and must stay in step with them.
	/// </summary>
	void ScriptInitialize()
	{
		myTransform = transform;

		StageConfigCache = new System.Collections.Generic.List<StageConfig>();
		MapCache = new System.Collections.Generic.List<Map>();
		PrefabsAmount = 21;

		GameStage = 0;
		StagePart = 0;

		// Starting at -1 keeps SpeedStage different from GameStage 0, so MapManager applies stage
		// 0's speed once the first map is far enough along.
		SpeedStage = -1;
		DepthCountPast = 1;

		MapView = myTransform.Find("MapView");
		EditorMapView = myTransform.Find("EditorMapView");
		// A pool named "SpawnPool" must already be registered with PoolManager when this Awake
		// runs.
		SpawnPool = PathologicalGames.PoolManager.Pools["SpawnPool"];
		TravelDistance = 0;
		MapEditorIsEnable = false;
		MapRefalshDistance = 0;
		MapRefalshAmount = 0;
		LocalMapRefalshAmount = 0;
		DepthCount = 0;

		MapPages = 10;
		MapInfo = string.Empty;
		MapName = string.Empty;

		TypeCreate = 99;
	}

	void ScriptFunctionInitialize()
	{
		//阶段信息初始化
		StageConfigInitialize();
	}

	/// <summary>
	/// Fills MapCache in the order of mapId, so each map's MapCache index equals its position in
	/// mapId, then builds one StageConfig per stageSpeed entry. Example: stage 0 ({2, 1, 4}) takes
	/// "114001" as its fixed map (index 0) and "119401", "119201", "119001", "919004" as unfixed
	/// maps (indices 1 to 4).
	/// </summary>
	void StageConfigInitialize()
	{
		//初始化用地图集合
		string[] mapId = new string[] {
            "114001", "119401", "119201", "119001", "919004", "1114011",	//新手
            "113208",																//冲刺
            "119402", "119302", "119202", "119003",									//普通
            "1144031", "1144032",													//小刺
            "1144041", "1144042",													//水龙头
            "1124053",																//滚石
            "1144061", "1144062",													//导弹
            "112201", "112202", "112203", "112204", "112205", "112206", "112207",	//激励
            "1124074", "1124073",													//过渡
            "1144081", "1144082",													//煎刺
            "119412", "119413",														//巨石移动
            "1124093",																//尖刺垂直吸怪
            "1144101", "1144102",													//挤压
            "1194061",																//特殊过渡
            "1194081",																//crazyspike
            "113201", "113202", "113203", "113204", "113205", "113206", "113207"	//回复直线
        };
		// Relies on MapCache being empty here, as ScriptInitialize leaves it, so the indices line
		// up with mapId.
		for (int i = 0; i < mapId.Length; ++i)
		{
			MapCacheAdd(mapId[i]);
		}

		//初始化游戏阶段配置
		float[] stageSpeed = new float[] {
            4, 4, 5, 4.5f, 6, 4,
			4.5f, 4.5f, 6,
			4.7f, 4.7f, 6,
			5, 5, 6, 5, 5, 7,
			5.5f, 5.5f, 7, 5.5f, 5.5f, 7,
			5.7f, 5.7f, 7,
			6, 6, 7};
		// Thirty rows, one per stageSpeed entry. Rows of {0, 0, 0} (stages 5, 19 and 22) have no
		// parts and are stepped over by MapManager.
		int[,] stagePartsAmount = new int[,] {
			//该阶段地图段数、固定开头地图数、非固定开头地图数
			{2, 1, 4}, 
			{1, 1, 0},
			{1, 1, 0}, {1, 0, 4}, {1, 0, 4},
			{0, 0, 0},
			{1, 1, 0}, {1, 1, 0}, {1, 0, 4},
			{1, 1, 0}, {1, 1, 0}, {1, 0, 4}, 
			{1, 1, 0}, {2, 2, 0}, {1, 0, 9}, {2, 2, 0}, {2, 2, 0}, {1, 0, 9}, 
            {1, 1, 0}, {0, 0, 0}, {1, 0, 9}, {1, 1, 0}, {0, 0, 0}, {1, 0, 3}, 
			{1, 1, 0}, {2, 2, 0}, {1, 0, 3}, 
			{1, 0, 2}, {1, 0, 2}, {1, 0, 3}};
		// Read front to back through next, fixed names before unfixed names of each stage in turn.
		// Its 79 names equal the sum of the fixed and unfixed columns of stagePartsAmount, so
		// changing a row there means changing this list too.
		string[] stageMapArr = new string[] {
			//初始开头
			"114001",							//--------第一页
			"119401",
			"119201",
			"119001",
			"919004", "1114011",
			"113208",							//--------第二页
			"119402",                          //--------第三页
			"119302",
			"119202",
			"119003",
			"113201", "113202", "113204", "113205",
			//小刺
			"1144031", "1144032",               //--------第五页
			"113201", "113202", "113204", "113205",
			//水龙头
			"1144041", "1144042",               //--------第六页
			"113201", "113202", "113204", "113205",
			//滚石
			"1124053", 
			"1144061", "1144062",				//--------第七页
			"112201", "112202", "112203", "112204", "112205", "112206", "112207", "113203", "113205",
			"1124074", "1124073",               //--------第八页
			"1144081", "1144082",               //--------第九页
			"112201", "112202", "112203", "112204", "112205", "112206", "112207", "113203", "113205",
			"119412",
			"112201", "112202", "112203", "112204", "112205", "112206", "112207", "113203", "113205",
			"119413",
			"113203", "113206", "113207",		//--------第十页
			"1124093",
			"1144101", "1144102",               //--------第十一页
			"113203", "113206", "113207",
			"1124053", 
			"1124073",
			"1194061",
			"1194081",
			"113203", "113206", "113207"};
		//读取所有参数
		int next = 0;
		// Counts the MapCache entries passed over during the name search; on a match it equals the
		// matching Map's index.
		int mapIdx = 0;
		for (int stageIdx = 0; stageIdx < stageSpeed.Length; ++stageIdx)
		{
			// Array sizes come straight from the fixed and unfixed columns of the stage's row.
			int[] fixedMap = new int[stagePartsAmount[stageIdx, 1]];
			int[] unfixedMap = new int[stagePartsAmount[stageIdx, 2]];

			//加载固定地图索引
			for (int i = 0; i < stagePartsAmount[stageIdx, 1]; ++i)
			{
				// Linear search of MapCache by name for the next name in stageMapArr.
				foreach (Map map in MapCache)
				{
					if (!map.Name.Equals(stageMapArr[next]))
					{
						mapIdx++;
					}
					else
					{
						fixedMap[i] = mapIdx;
						break;
					}
				}
				// mapIdx must restart at 0 before the next name is searched.
				mapIdx = 0;
				next++;
			}
			for (int i = 0; i < stagePartsAmount[stageIdx, 2]; ++i)
			{
				foreach (Map map in MapCache)
				{
					if (!map.Name.Equals(stageMapArr[next]))
					{
						mapIdx++;
					}
					else
					{
						unfixedMap[i] = mapIdx;
						break;
					}
				}
				mapIdx = 0;
				next++;
			}
			// StageConfig copies both arrays, so the fresh arrays made for each stage are not
			// shared.
			StageConfig stage = new StageConfig(stageSpeed[stageIdx], stagePartsAmount[stageIdx, 0], stagePartsAmount[stageIdx, 1], fixedMap, unfixedMap);

			//将读取的阶段数据压入集合
			StageConfigCache.Add(stage);
		}
	}

	/// <summary>
	/// A missing resource leaves DetailedInformation as the empty string set by Map, yet the Map is
	/// still added, keeping the indices aligned with mapId. The resource is loaded twice, once for
	/// the test and once for the text.
	/// </summary>
	public string MapCacheAdd(string name)
	{
		Map map = new Map(name);
		if (Resources.Load(name) as TextAsset != null)
			map.DetailedInformation = (Resources.Load(name) as TextAsset).text;
		MapCache.Add(map);
		return map.DetailedInformation;
	}

	//地图推进式地图生成器
	void MapManager()
	{
		// While playing, each pass of the while loop emits one column: it may first switch map or
		// stage, may apply the stage speed, then reads 8 characters of MapInfo as the rows of that
		// column. In the menu only a ground row is laid.
		if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
		{
			// Keeps the spawn frontier 1350 ahead of TravelDistance, that is 15 columns of 90;
			// after MapStart or MapRestart sets the frontier to 0, one frame can emit many
			// columns.
			while (TravelDistance + 1350 > MapRefalshDistance)
			{
				//若上一地图已刷新完毕，生成新地图	
				if (LocalMapRefalshAmount == LocalMapLength)
				{
					//检测
					if (StagePart == StageConfigCache[GameStage].PartsAmount)
					{
						// Moves to the next stage with a nonzero PartsAmount; from 29 it wraps to
						// 27, so stages 27 to 29 repeat for as long as the run lasts. Example:
						// from stage 18 the loop passes over stage 19 and stops at 20.
						do
						{
							GameStage = GameStage == 29 ? 27 : GameStage + 1;
						}
						while (0 == StageConfigCache[GameStage].PartsAmount);
						StagePart = 0;

						// Clearing every used flag on a stage change lets the new stage draw from
						// its whole unfixed list.
						for (int i = 0; i < MapCache.Count; ++i)
						{
							MapCache[i].MapHasBeenUsed = false;
						}
					}


					//地图选择
					int localMap = 0;
					// With NewguideBool at 3, part 0 of stage 0 is skipped. As stage 0's
					// FixedPartsAmount is 1, StagePart 1 goes to the random branch, and stage 0
					// then yields one map instead of two.
					if (3 == GameAttribute.gameAttribute.NewguideBool && 0 == GameStage && 0 == StagePart)
					{
						++StagePart;
					}

					// Parts below FixedPartsAmount play the fixed maps in order; later parts draw
					// from the unfixed list. Example: stage 13 ({2, 2, 0}) plays "1144041" and
					// then "1144042".
					if (StagePart < StageConfigCache[GameStage].FixedPartsAmount)
					{
						localMap = StageConfigCache[GameStage].FixedMaps[StagePart];
					}
					else
					{
						// Candidates are the stage's unfixed maps not yet flagged as used; a flag
						// is set when a map is picked and cleared on each stage change.
						System.Collections.Generic.List<int> candidates = new System.Collections.Generic.List<int>();
						foreach (int idx in StageConfigCache[GameStage].UnfixedMaps)
						{
							if (MapCache[idx].MapHasBeenUsed)
							{
								continue;
							}
							candidates.Add(idx);
						}

						// When every unfixed map of the stage is flagged, all flags are cleared
						// and the full unfixed list becomes the candidate set again.
						if (0 == candidates.Count)
						{
							for (int i = 0; i < MapCache.Count; ++i)
							{
								MapCache[i].MapHasBeenUsed = false;
							}
							foreach (int idx in StageConfigCache[GameStage].UnfixedMaps)
							{
								candidates.Add(idx);
							}
						}

						// Next(n) returns a value from 0 to n-1, so each candidate is equally
						// likely.
						localMap = candidates[new System.Random().Next(candidates.Count)];
					}

					MapName = MapCache[localMap].Name;
					MapInfo = MapCache[localMap].DetailedInformation;
					MapCache[localMap].MapHasBeenUsed = true;
					// Each column consumes 8 characters, so a 560-character map yields 70 columns
					// before the next map is chosen.
					LocalMapLength = MapInfo.Length;
					LocalMapRefalshAmount = 0;
					// Counts parts played in this stage; the stage advances once it reaches
					// PartsAmount.
					StagePart++;
				}

				//加速
				if (SpeedStage != GameStage && LocalMapRefalshAmount > 96)
				{
					// The speed change happens once per stage, after more than 96 characters of
					// the current map; since the count moves in steps of 8, it first passes at
					// 104, after 13 columns. While sprintBool is true the speed is left alone, but
					// SpeedStage still advances.
					if (!GameAttribute.gameAttribute.sprintBool)
					{
						changeSpeed();
					}

					// Uses the same 29-to-27 wrap as GameStage so the two can match. Moving one
					// step per column, SpeedStage catches up over two columns when GameStage has
					// passed over an empty stage, as from 4 to 6.
					SpeedStage = SpeedStage == 29 ? 27 : SpeedStage + 1;
					// ExpressionFactor grows by 0.1, 0.08 or 0.05 as CubeNum exceeds 3, 50 or 100,
					// and CubeNum is then zeroed. Example: CubeNum 60 adds 0.08; CubeNum 3 changes
					// nothing.
					if (GameAttribute.gameAttribute.CubeNum > 3)
					{
						if (GameAttribute.gameAttribute.CubeNum > 100)
						{
							GameAttribute.gameAttribute.ExpressionFactor += 0.05f;
						}
						else if (GameAttribute.gameAttribute.CubeNum > 50)
						{
							GameAttribute.gameAttribute.ExpressionFactor += 0.08f;
						}
						else
						{
							GameAttribute.gameAttribute.ExpressionFactor += 0.1f;
						}

						GameAttribute.gameAttribute.CubeNum = 0;
					}
				}

				//8行
				for (int i = 0; i < 8; ++i)
				{
					// Counts every cell, empty ones included, so each cell gets its own running
					// index. Example: counting from 0, the third column's cells get 17 to 24.
					DepthCount++;
					//0行为空行
					if ('0' != MapInfo[LocalMapRefalshAmount])
					{
						for (int j = 0; j < PrefabsAmount; ++j)
						{
							if (MapInfo[LocalMapRefalshAmount].Equals((char)PrefabsInfo[j, 1]))
							{
								// Several types share the "BaseCube" prefab, so the tag set next
								// is what tells them apart in the switch below and in the other
								// methods.
								localTransform = SpawnPool.Spawn((string)PrefabsInfo[j, 2]);
								localTransform.tag = (string)PrefabsInfo[j, 0];
								break;
							}
						}
						// x is the column count times 90, y the row times 90. Example: row 3 of
						// column 10 lands at (900, 270).
						localTransform.localPosition = new Vector3(MapRefalshAmount * 90, i * 90, 0);
						localTransform.gameObject.SetActive(true);

						//设置方块属性
						switch (localTransform.tag)
						{
							// Terrain types are marked as existing, while pickups and rockfall
							// cubes are set up but marked as not existing. A missile cube starts
							// its child Missile's launch coroutine. Other tags, such as AddedCube,
							// the guided cubes and the spike cubes, get no setup here.
							case "BaseCube":
							case "GroundCube":
							case "ShakeCube03":
							case "ShakeCube05":
							case "ShakeCube10":
							case "TransCube03":
							case "TransCube05":
							case "TransCube10":
								localTransform.GetComponent<Cube>().setCubeType(localTransform.tag, GameAttribute.gameAttribute.scenceMark, DepthCount);
								localTransform.GetComponent<Cube>().cubeStatus.CubeIsExist = true;
								break;
							case "Star":
							case "SuperStar":
							case "Magnet":
							case "Shield":
							case "God":
							case "RockfallCube1":
							case "RockfallCube2":
								localTransform.GetComponent<Cube>().setCubeType(localTransform.tag, GameAttribute.gameAttribute.scenceMark, DepthCount);
								localTransform.GetComponent<Cube>().cubeStatus.CubeIsExist = false;
								break;
							case "MissileCube":
								localTransform.Find("Missile").GetComponent<Missile>().StartCoroutine("MissileLaunch");
								break;
						}
					}
					// Advances for empty '0' cells too, keeping the read position in step with the
					// row count.
					LocalMapRefalshAmount++;
				}

				//整体刷新
				MapRefalshAmount++;
				// Moves the frontier by one column width so the while condition eventually fails.
				MapRefalshDistance += 90;
			}
		}
		else if (Set_GameSate.GameMenu == GameAttribute.gameAttribute.gameState)
		{
			while (TravelDistance + 1350 > MapRefalshDistance)
			{
				// Lays only the ground row (y 180) from PrefabsInfo row 3. DepthCount is not
				// advanced here, so every menu ground cube gets the same depth value.
				localTransform = SpawnPool.Spawn((string)PrefabsInfo[3, 2]);
				localTransform.tag = (string)PrefabsInfo[3, 0];
				localTransform.localPosition = new Vector3(MapRefalshAmount * 90, 180, 0);
				localTransform.gameObject.SetActive(true);
				localTransform.GetComponent<Cube>().setCubeType("GroundCube", GameAttribute.gameAttribute.scenceMark, DepthCount);

				//整体刷新
				MapRefalshAmount++;
				MapRefalshDistance += 90;
			}
		}
	}

	//改变速度
	public void changeSpeed()
	{
		// Reads the speed of the current GameStage, not SpeedStage. Speeds of 5 or more turn the
		// effects on. Example: stage 2 (5) turns them on, stage 3 (4.5) turns them off.
		GameAttribute.gameAttribute.speed = StageConfigCache[GameStage].StageSpeed;
		if (GameAttribute.gameAttribute.speed >= 5)
		{
			PlayerController.instace.MarionetteSpeed.SetActive(true);
			jiasuEffect.SetActive(true);
		}
		else
		{
			PlayerController.instace.MarionetteSpeed.SetActive(false);
			jiasuEffect.SetActive(false);
		}
		PlayerController.instace.setJumpValue(GameAttribute.gameAttribute.speed);//更新跳跃速度

	}

	/// <summary>
	/// Spawning runs before the move, so this frame's columns are decided from last frame's
	/// TravelDistance.
	/// </summary>
	void Update()
	{
		MapManager();
		if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying || GameAttribute.gameAttribute.gameState == Set_GameSate.GameMenu)
		{
			// Moves a fixed amount each frame, speed times 0.00463 along -x, without
			// Time.deltaTime.
			myTransform.Translate(new Vector3(-GameAttribute.gameAttribute.speed * 0.00463f, 0, 0));
			// Negating x makes TravelDistance grow as the object moves left; the other methods
			// compare spawned x positions against it.
			TravelDistance = -myTransform.localPosition.x;
		}
	}

	public void Play()
	{
		myTransform.Find("Play").gameObject.SetActive(false);
		myTransform.Find("TouchManager").gameObject.SetActive(true);
	}

	//地图换皮更新
	public void MapChangeCubeRefresh()
	{
		// Gives every spawned BaseCube or GroundCube the sprite named by its tag plus the current
		// scenceMark.
		for (int i = 0; i < SpawnPool.Count; i++)
		{
			if (SpawnPool[i].tag == "BaseCube" || SpawnPool[i].tag == "GroundCube")
			{
				SpawnPool[i].GetComponent<Cube>().setSpriteIcon(SpawnPool[i].tag + GameAttribute.gameAttribute.scenceMark);
			}
		}
	}

	//复活地图更新
	public void ResurrectionMapRefresh()
	{
		// Steps back 540 (6 columns) and snaps to a column edge. Example: 10000 % 90 is 10, so
		// TravelDistance becomes 10000 - 540 - 10 = 9450, the start of column 105.
		TravelDistance = TravelDistance - 540 - (TravelDistance % 90);
		myTransform.localPosition = new Vector3(-TravelDistance, 0, 1700);
		// Walks from the last index down, so despawning an entry does not shift entries not yet
		// visited. All AddedCube objects go, as does anything with x between TravelDistance + 180
		// and + 810. Example: for 9450 that is x from 9630 to 10260. A RockfallCube1 in that range
		// is reset before it is despawned.
		for (int i = SpawnPool.Count; i > 0; i--)
		{
			if (SpawnPool[i - 1].tag == "AddedCube")
			{
				SpawnPool.Despawn(SpawnPool[i - 1].transform);
			}
			else if (SpawnPool[i - 1].localPosition.x > TravelDistance + 180)
			{
				if (SpawnPool[i - 1].localPosition.x < TravelDistance + 810)
				{
					if (SpawnPool[i - 1].tag == "RockfallCube1")
					{
						SpawnPool[i - 1].GetComponent<Cube>().Reset();
					}
					SpawnPool.Despawn(SpawnPool[i - 1].transform);
				}
			}
		}
		// Every RockfallCube1 still spawned restarts its fall.
		for (int i = SpawnPool.Count; i > 0; i--)
		{
			if (SpawnPool[i - 1].tag == "RockfallCube1")
			{
				SpawnPool[i - 1].GetComponent<Cube>().StartRockFall();
			}
		}
		// Nine ground cubes are laid from this column on at y 180. Their depth is column times 8
		// plus 3. Example: column 105 gets 843.
		int firstColumn = (int)(TravelDistance / 90);

		for (int i = 0; i < 9; i++)
		{
			localTransform = SpawnPool.Spawn("BaseCube");
			localTransform.tag = "GroundCube";
			localTransform.localPosition = new Vector3((firstColumn + i) * 90, 180, 0);
			localTransform.gameObject.SetActive(true);

			//设置方块属性
			switch (localTransform.tag)
			{
				//设置地板深度
				case "GroundCube":
					localTransform.GetComponent<Cube>().setCubeType(localTransform.tag, GameAttribute.gameAttribute.scenceMark, (firstColumn + i) * 8 + 3);
					break;
			}
		}
		// Lets TouchManager rebuild its touch groups for the rebuilt map.
		TouchManagerCall.ResurrectionTouchGroupRefresh();
	}

	//注打消失
	public void showShakeCube()
	{
		// Within x from TravelDistance - 90 to + 1260, shake cubes are made fully opaque and trans
		// cubes are despawned.
		for (int i = SpawnPool.Count; i > 0; i--)
		{
			if (SpawnPool[i - 1].localPosition.x > TravelDistance - 90)
			{
				if (SpawnPool[i - 1].localPosition.x < TravelDistance + 1260)
				{
					if (SpawnPool[i - 1].tag == "ShakeCube03" || SpawnPool[i - 1].tag == "ShakeCube05" || SpawnPool[i - 1].tag == "ShakeCube10")
					{
						SpawnPool[i - 1].GetComponent<Cube>().mySprite.alpha = 1;
					}
					if (SpawnPool[i - 1].tag == "TransCube03" || SpawnPool[i - 1].tag == "TransCube05" || SpawnPool[i - 1].tag == "TransCube10")
					{
						SpawnPool.Despawn(SpawnPool[i - 1].transform);
					}
				}
			}
		}
	}

	//神开台阶创建
	public void GodCloseMapRefresh()
	{
		// Despawns all AddedCube objects and everything with x between TravelDistance - 90 and +
		// 720, hiding a RockfallCube1 first. It then lays 8 ground cubes starting one column
		// ahead.
		for (int i = SpawnPool.Count; i > 0; i--)
		{
			if (SpawnPool[i - 1].tag == "AddedCube")
			{
				SpawnPool.Despawn(SpawnPool[i - 1].transform);
			}
			else if (SpawnPool[i - 1].localPosition.x > TravelDistance - 90)
			{
				if (SpawnPool[i - 1].localPosition.x < TravelDistance + 720)
				{
					if (SpawnPool[i - 1].tag == "RockfallCube1")
					{
						SpawnPool[i - 1].GetComponent<Cube>().HideObj();
					}
					SpawnPool.Despawn(SpawnPool[i - 1].transform);
				}
			}
		}

		// Example: TravelDistance 9000 gives column 101, so the ground spans x 9090 to 9720, with
		// depths -8 to -1 from i - 8.
		int firstColumn = (int)(TravelDistance / 90) + 1;

		for (int i = 0; i < 8; i++)
		{
			localTransform = SpawnPool.Spawn("BaseCube");
			localTransform.tag = "GroundCube";
			localTransform.localPosition = new Vector3((firstColumn + i) * 90, 180, 0);
			localTransform.gameObject.SetActive(true);

			//设置方块属性
			switch (localTransform.tag)
			{
				//设置地板深度
				case "GroundCube":
					localTransform.GetComponent<Cube>().setCubeType(localTransform.tag, GameAttribute.gameAttribute.scenceMark, i - 8);
					break;
			}
		}
	}

	//地图开始
	public void MapStart()
	{
		// Shifts every spawned object and the runner left by the frontier distance, so their
		// relative positions stay the same. Example: with frontier 2700 and TravelDistance 1400, a
		// cube at 2610 moves to -90 and TravelDistance becomes -1300. The next column is then
		// spawned at x 0.
		for (int j = 0; j < SpawnPool.Count; j++)
		{
			SpawnPool[j].localPosition = SpawnPool[j].localPosition - new Vector3(MapRefalshDistance, 0, 0);
		}
		TravelDistance = TravelDistance - MapRefalshDistance;
		myTransform.localPosition = new Vector3(-TravelDistance, 0, 1700);
		MapRefalshDistance = 0;
		MapRefalshAmount = 0;
		TouchManagerCall.TouchGroupReset();
	}

	//地图重置
	public void MapRestart()
	{
		// Rockfall cubes are reset before DespawnAll returns them to the pool. The counters then
		// go back to the values set in ScriptInitialize.
		for (int i = SpawnPool.Count; i > 0; i--)
		{
			if (SpawnPool[i - 1].tag == "RockfallCube1")
			{
				SpawnPool[i - 1].GetComponent<Cube>().Reset();
			}
		}

		DepthCountPast = 1;
		DepthCount = 0;
		GameStage = 0;
		SpeedStage = -1;
		StagePart = 0;
		LocalMapLength = 0;
		TravelDistance = 0;
		MapRefalshDistance = 0;
		MapRefalshAmount = 0;
		LocalMapRefalshAmount = 0;
		myTransform.localPosition = new Vector3(0, 0, 1700);
		SpawnPool.DespawnAll();
		TouchManagerCall.TouchGroupReset();
		// With GameStage back at 0 this applies stage 0's speed of 4, which turns the speed
		// effects off.
		changeSpeed();
	}
	/// <summary>
	/// One stage of the level: its speed, how many maps it plays, and MapCache indices for its
	/// fixed maps (played in order) and unfixed maps (drawn at random). StageConfigInitialize
	/// always passes FixedPartsAmount equal to FixedMaps.Length.
	/// </summary>
	private struct StageConfig
	{
		public float StageSpeed;
		public int PartsAmount;										//阶段地图段数
		public int FixedPartsAmount;									//阶段的固定地图段数，该变量的大小必须大于或等于0
		public int[] FixedMaps;
		public int[] UnfixedMaps;

		public StageConfig(float stageSpeed, int partsAmount, int fixedPartsAmount, int[] fixedMaps, int[] unfixedMaps)
		{
			StageSpeed = stageSpeed;
			PartsAmount = partsAmount;
			FixedPartsAmount = fixedPartsAmount;
			FixedMaps = new int[fixedMaps.Length];
			fixedMaps.CopyTo(FixedMaps, 0);
			UnfixedMaps = new int[unfixedMaps.Length];
			unfixedMaps.CopyTo(UnfixedMaps, 0);
		}
	}

	/// <summary>
	/// One map resource: its name, its text and the flag MapManager uses to avoid repeats within a
	/// stage.
	/// </summary>
	private class Map
	{
		public string Name;
		public char Clearance;
		public char Difficulty;
		public int Length;
		public string DetailedInformation;
		public bool MapHasBeenUsed;
		
		public Map(string name)
		{
			Name = name;
			Clearance = name[0];
			Difficulty = name[1];
			// Takes the third character's code minus '/' times 112. Example: "114001" gives ('4' -
			// '/') * 112 = 5 * 112 = 560.
			Length = (name[2] - '/') * 112;
			DetailedInformation = string.Empty;
			MapHasBeenUsed = false;
		}
	}

	/// <summary>
	/// Holds the flag MapManager sets on each cube through Cube.cubeStatus.
	/// </summary>
	public class CubeStatus
	{
		public bool CubeIsExist;

		public CubeStatus()
		{
			CubeIsExist = false;
		}
	}
}
