using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Every map RunManager loads (its mapId list, read back from its private MapCache since nothing
/// public exposes it) ships as a text that MapManager can consume column by column.
/// </summary>
public class MapTextsTest
{
	[Fact]
	public void EveryMapTextLoadsWithTheLengthItsIdGives()
	{
		try
		{
			// RunManager's Awake takes the pool named SpawnPool.
			new GameObject("SpawnPool").AddComponent<PathologicalGames.SpawnPool>();
			RunManager run = new GameObject("RunManager").AddComponent<RunManager>();
			// Start runs StageConfigInitialize, which calls MapCacheAdd for each id in mapId.
			run.SendMessage("Start");
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			IList maps = (IList)typeof(RunManager).GetField("MapCache", all).GetValue(run);
			string cells = "0" + new string(Enumerable.Range(0, run.PrefabsAmount).Select(i => (char)run.PrefabsInfo[i, 1]).ToArray());

			Assert.Equal(43, maps.Count);
			foreach (object map in maps)
			{
				string name = (string)map.GetType().GetField("Name").GetValue(map);
				string text = (string)map.GetType().GetField("DetailedInformation").GetValue(map);
				Assert.Equal((Resources.Load(name) as TextAsset).text, text);
				Assert.NotEmpty(text);
				Assert.Equal(0, text.Length % 8);
				Assert.Equal((int)map.GetType().GetField("Length").GetValue(map), text.Length);
				Assert.True(text.All(c => cells.IndexOf(c) >= 0), name + " holds a character outside PrefabsInfo");
			}
		}
		finally
		{
			Engine.Unload();
		}
	}
}
