using UnityEngine;
using System.Collections;

/// <summary>
/// One timer of TimerManager. Every delayTime seconds (scaled time) callback gets the ticks done so
/// far (1..totalNum), then endCallback runs once. Stop ends it with no more ticks.
/// </summary>
public class TimerItem : MonoBehaviour
{
	public void Run(int totalNum, float delayTime, System.Action<int> callback, System.Action endCallback)
	{
		Stop();
		StartCoroutine(Tick(totalNum, delayTime, callback, endCallback));
	}

	public void Stop()
	{
		StopAllCoroutines();
	}

	IEnumerator Tick(int totalNum, float delayTime, System.Action<int> callback, System.Action endCallback)
	{
		for (int i = 1; i <= totalNum; i++)
		{
			yield return new WaitForSeconds(delayTime);
			if (callback != null)
				callback(i);
		}
		if (endCallback != null)
			endCallback();
	}
}
