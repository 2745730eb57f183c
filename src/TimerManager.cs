/*
 * Keeps one TimerItem per key, each on its own new GameObject. Register reuses the key's item or
 * creates it, then runs it with the new count, delay and callbacks. UnRegister stops the item,
 * destroys its object and drops the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerManager
{
	private static Dictionary<string, TimerItem> timerItems = new Dictionary<string, TimerItem>();

	//根据timerKey，切换计时器的参数，等下次启动的时候使用
	public static void Register(string timerKey, int totalNum, float delayTime, System.Action<int> callback, System.Action endCallback)
	{
		TimerItem timerItem = null;
		//先判断是否存在
		if (!timerItems.ContainsKey(timerKey))
		{
			timerItem = new GameObject { name = timerKey }.AddComponent<TimerItem>();
			timerItems.Add(timerKey, timerItem);
		}
		else
		{
			timerItem = timerItems[timerKey];
		}

		// A TimerItem destroyed elsewhere compares equal to null in the engine, so Register then
		// skips Run for that key.
		if (timerItem != null)
		{
			timerItem.Run(totalNum, delayTime, callback, endCallback);
		}
	}

	public static void UnRegister(string timerKey)
	{
		if (!timerItems.ContainsKey(timerKey))
			return;
		TimerItem timerItem = timerItems[timerKey];
		if (timerItem != null)
		{
			timerItem.Stop();
			// Destroying the GameObject removes the TimerItem with it; the key is removed next so
			// a later Register creates a fresh one.
			MonoBehaviour.Destroy(timerItem.gameObject);
			timerItems.Remove(timerKey);
		}
	}
}
