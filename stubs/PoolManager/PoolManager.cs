// Stand-in for PoolManager (namespace PathologicalGames): named pools that hand out reusable copies
// of their prefabs instead of creating and destroying objects.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		// Every SpawnPool, by its pool name; emptied when the scene unloads.
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

		static PoolManager() { Engine.Unloaded += Pools.Clear; }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;                                 // the GameObject's name when left empty
		public List<Transform> prefabs = new List<Transform>(); // what Spawn can make, by prefab name

		readonly List<Transform> spawned = new List<Transform>();
		readonly Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();
		readonly Dictionary<string, List<Transform>> idle = new Dictionary<string, List<Transform>>();
		readonly Dictionary<string, int> made = new Dictionary<string, int>();

		// The live (spawned, not despawned) instances, in spawn order.
		public int Count { get { return spawned.Count; } }
		public Transform this[int index] { get { return spawned[index]; } }

		void Awake()
		{
			PoolManager.Pools[string.IsNullOrEmpty(poolName) ? name : poolName] = this;
		}

		// A despawned instance of the prefab, or a new copy under the pool, activated. The first copy
		// of a prefab keeps its name ("BaseCube"), later ones are numbered ("BaseCube2", ...).
		public Transform Spawn(string prefabName)
		{
			Transform inst;
			List<Transform> free;
			if (idle.TryGetValue(prefabName, out free) && free.Count > 0)
			{
				inst = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			}
			else
			{
				Transform prefab = prefabs.Find(p => p.name == prefabName);
				if (prefab == null)
				{
					Debug.LogWarning("SpawnPool " + name + " has no prefab named " + prefabName);
					return null;
				}
				inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
				int n;
				made.TryGetValue(prefabName, out n);
				made[prefabName] = ++n;
				inst.name = n == 1 ? prefabName : prefabName + n;
				inst.parent = transform;
				prefabOf[inst] = prefabName;
			}
			spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		// Deactivates a live instance and keeps it for the next Spawn of its prefab.
		public void Despawn(Transform instance)
		{
			if (!spawned.Remove(instance)) return;
			instance.gameObject.SetActive(false);
			string prefabName = prefabOf[instance];
			if (!idle.ContainsKey(prefabName)) idle[prefabName] = new List<Transform>();
			idle[prefabName].Add(instance);
		}

		public void DespawnAll()
		{
			foreach (Transform t in spawned.ToArray()) Despawn(t);
		}
	}
}
