// Stand-in for the Vungle ad SDK (not the SDK; lets the game's scripts run).
// A plain ad service: once initialised an ad is always available and every ad is watched to the end; the ad
// shows after playAd returns, so its events come in the next frame.
using System;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
	public double TimeWatched { get; set; }
	public double TotalDuration { get; set; }
	public bool WasCallToActionClicked { get; set; }
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	static bool initialised;
	static Action showing;

	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<bool> adPlayableEvent;

	static Vungle()
	{
		Engine.Unloaded += () => { initialised = false; onAdStartedEvent = null; onAdFinishedEvent = null; adPlayableEvent = null; Engine.Tweens -= showing; };
	}

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		initialised = true;
		adPlayableEvent?.Invoke(true);
	}

	public static bool isAdvertAvailable() { return initialised; }

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (!initialised) return;
		Engine.Tweens += showing = () =>
		{
			Engine.Tweens -= showing;
			onAdStartedEvent?.Invoke();
			onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { TimeWatched = 15, TotalDuration = 15, IsCompletedView = true });
		};
	}
}
