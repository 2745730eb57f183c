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

	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
			commands.Run(line);
	}

	protected string Output { get { return output.ToString(); } }

	protected GameObject Find(string nameOrPath) { return Commands.Find(nameOrPath); }

	protected string Label(string nameOrPath) { return Find(nameOrPath).GetComponent<UILabel>().text; }

	public void Dispose()
	{
		Engine.Unload();
		File.Delete(prefs);
	}
}
