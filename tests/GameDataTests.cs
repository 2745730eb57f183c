/*
 * Checks that GameData's savers reach the PlayerPrefs file. The test opens a temporary file, saves
 * coins, both best scores, a role purchase and the role and cube in use, unloads the engine and
 * reopens the same file before loading each value back. Dispose unloads again and deletes the
 * file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameData's values live in the PlayerPrefs file, so a new load reads them back.
public class GameDataTests : IDisposable
{
	readonly string file = Path.GetTempFileName();

	public void Dispose()
	{
		Engine.Unload();
		File.Delete(file);
	}

	[Fact]
	public void ValuesLastAcrossLoads()
	{
		PlayerPrefs.Open(file);
		GameData.SaveGlods(1234);
		GameData.SaveHScore(5678);
		GameData.SaveHDisScore(90);
		GameData.SaveRoleBuy("defaultrole2", 1);
		GameData.SaveCurrentUsedRole("defaultrole2");
		GameData.SaveCurrentUsedCube("defaultcube3");
		Engine.Unload();
		PlayerPrefs.Open(file);
		Assert.Equal(1234, GameData.LoadGolds());
		Assert.Equal(5678, GameData.LoadHScore());
		Assert.Equal(90, GameData.LoadHDisScore());
		Assert.Equal(1, GameData.LoadIsRoleBuyed("defaultrole2"));
		Assert.Equal("defaultrole2", GameData.LoadCurrentUsedRole());
		Assert.Equal("defaultcube3", GameData.LoadCurrentUsedCube());
		Assert.DoesNotContain("defaultrole2", GameData.getPlayerArray());
	}
}
