/*
 * Runs the engine frame by frame and checks the callbacks of a registered timer. Each test starts
 * and ends with an unloaded engine, so no timer carries over between tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// TimerManager and TimerItem as ToolBarControll uses them: ticks each delay, then the end callback.
public class TimerTests : IDisposable
{
	public TimerTests() { Engine.Unload(); }
	public void Dispose() { Engine.Unload(); }

	static void Seconds(float s)
	{
		// Frames count at 60 per second, so 1.5 seconds gives 90 frames.
		for (int i = 0; i < Mathf.CeilToInt(s * 60); i++)
			Engine.Frame();
	}

	[Fact]
	public void TicksEachDelayThenEndsOnce()
	{
		var ticks = new List<int>();
		int ended = 0;
		TimerManager.Register("TickTimer", 3, 1, t => ticks.Add(t), () => ended++);
		Seconds(1.5f);
		Assert.Equal(new[] { 1 }, ticks);
		// This reaches 4.5 seconds in all, past the third one-second tick and the end call.
		Seconds(3);
		Assert.Equal(new[] { 1, 2, 3 }, ticks);
		Assert.Equal(1, ended);
	}

	[Fact]
	public void UnRegisterStopsTicksAndEnd()
	{
		var ticks = new List<int>();
		int ended = 0;
		TimerManager.Register("StopTimer", 5, 1, t => ticks.Add(t), () => ended++);
		Seconds(1.5f);
		TimerManager.UnRegister("StopTimer");
		Seconds(6);
		Assert.Equal(new[] { 1 }, ticks);
		Assert.Equal(0, ended);
		Assert.Null(GameObject.Find("StopTimer"));
	}
}
