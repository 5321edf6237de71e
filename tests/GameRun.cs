using System;
using System.Collections.Generic;
using System.IO;
using StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

//===============================================================
/// <summary>
/// テスト用: 新しい PlayerPrefs ファイルでプレイヤーを動かす
/// </summary>
//===============================================================
public class GameRun
{
	public readonly List<string> Loaded = new List<string>();
	public readonly StringWriter Output = new StringWriter();

	/// <summary>A player on a fresh PlayerPrefs file (or the given one), at the title.</summary>
	public GameRun(string prefsFile = null)
	{
		// The save lives in the file named by this variable. A new GUID-named temp file gives a
		// new game, and passing the current file reopens the same save.
		Environment.SetEnvironmentVariable("YUDORA_PREFS", prefsFile ?? Path.Combine(Path.GetTempPath(), "yudora-test-" + Guid.NewGuid() + ".prefs"));
		PlayerPrefs.Reload();
		Time.timeScale = 1f;
		Engine.Exceptions.Clear();
		Commands.Start();
		// Scene names are recorded so tests can see which scenes were loaded.
		Engine.SceneLoader = scene =>
		{
			Loaded.Add(scene);
			Scenes.Load(scene);
		};
	}

	/// <summary>A player in the town, on a save whose first party (the first three characters) is chosen, at the given tutorial step (11: the tutorial is over).</summary>
	public static GameRun InTown(int tutorial = 11)
	{
		// This first player only prepares and writes the save. The second one starts from that
		// save, and "touch 1 1" gets it past the title.
		new GameRun();
		SaveLoad.MySystemData.storyProgress = (int)SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK;
		SaveLoad.SetTutorialFirstHelp(tutorial);
		// Party slot i gets character i.
		for (int i = 0; i < SaveLoad.MAX_PARTY_NUM; i++) SaveLoad.set_party_List(i, i);
		SaveLoad.SaveAll();
		GameRun run = new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		run.Do("touch 1 1", "wait 1.5");
		return run;
	}

	public string Do(params string[] lines)
	{
		foreach (string line in lines) Commands.Execute(line, Output);
		return Output.ToString();
	}
}
