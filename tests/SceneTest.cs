using System;
using System.IO;
using UnityEngine;

// A fresh scene from host/'s builder, with its own PlayerPrefs file, driven by the host's commands.
public abstract class SceneTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	Commands commands;

	protected SceneTest()
	{
		Engine.Unload();
		PlayerPrefs.Open(prefs);
	}

	// Saved state of an earlier launch, set before Load.
	protected void Prefs(string key, int value) { PlayerPrefs.SetInt(key, value); }
	protected void Prefs(string key, string value) { PlayerPrefs.SetString(key, value); }

	protected void Load()
	{
		Scene.Load(prefs);
		commands = new Commands(output);
	}

	// A later launch (tutorial done) with these coins; the run started and going for that many seconds.
	protected void StartRun(int coins = 0, float seconds = 1)
	{
		Prefs("NewbieGuide", 3);
		Prefs("Golds", coins);
		Load();
		Do("wait 0.5", "click StartButton", "wait " + seconds);
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
			commands.Run(line);
	}

	protected string Output { get { return output.ToString(); } }

	protected GameObject Find(string nameOrPath) { return Commands.Find(nameOrPath); }

	protected string Label(string nameOrPath) { return Find(nameOrPath).GetComponent<UILabel>().text; }

	// Whether the object at that path under the UI root is active, found or not.
	protected static bool Active(string path) { return Scene.Root.transform.Find(path).gameObject.activeSelf; }

	protected static GameAttribute Game { get { return GameAttribute.gameAttribute; } }

	protected static RunManager Run { get { return RunManager.Call(); } }

	public void Dispose()
	{
		Engine.Unload();
		File.Delete(prefs);
	}
}
