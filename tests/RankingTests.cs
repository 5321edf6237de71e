/*
 * Runs the ranking screen against a local RankingServer, whose address each test receives through
 * the YUDORA_RANKING variable: id assignment, posting and listing records, a name change, a
 * stopped server and the daily present. Player builds a town save with a score and tutorial step 8
 * and refreshes the help. The theory checks the present amount computed from rank and player
 * count.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class RankingTests : IDisposable
{
	/// <summary>
	/// xUnit creates one instance per test, so each test gets its own server, started on port 0.
	/// </summary>
	readonly RankingServer server = new RankingServer(0).Start();

	public RankingTests()
	{
		Environment.SetEnvironmentVariable("YUDORA_RANKING", server.Address);
	}

	/// <summary>
	/// Clears the variable before disposing the server, so later code does not reach a closed
	/// address.
	/// </summary>
	public void Dispose()
	{
		Environment.SetEnvironmentVariable("YUDORA_RANKING", null);
		server.Dispose();
	}

	static bool Shows(string text)
	{
		return Commands.Show().Any(l => l.Contains(text));
	}

	//街に立つ新しいプレイヤー (チュートリアル 8: ランキングボタンはランキングを読めたときだけ)
	static GameRun Player(long score)
	{
		GameRun run = GameRun.InTown();
		SaveLoad.MaterialData.AddScore(score);
		SaveLoad.SetTutorialFirstHelp(8);
		// UpdateHelp is called so the town re-applies tutorial step 8, whose ranking button
		// depends on whether the ranking could be read.
		UI_HOME.main.UpdateHelp();
		return run;
	}

	static UIButton RankButton()
	{
		// Finds the first object named "4" that has a UIButton, which is the ranking button on the
		// bottom bar.
		return Engine.Objects().First(g => g.name == "4" && g.GetComponent<UIButton>() != null).GetComponent<UIButton>();
	}

	[Fact]
	public void TwoPlayersGetIdsPostTheirRecordsAndSeeEachOtherAndANewNameReachesTheServer()
	{
		GameRun first = Player(500);
		Assert.Equal(1, SaveLoad.MySystemData.getID());
		// The saved config value must match the server's Version after the first contact.
		Assert.Equal((int)server.Version, SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.CONFIG_GUM_GETCHECK]);
		Assert.True(GameManager.getInstance().GetRankingSuccess() && RankButton().enabled);
		first.Do("tap UnderUI/4", "wait 2", "tap NameEditButton", "type アリス", "tap YesButton");
		Assert.True(Shows("MyData/MyNameLabel: アリス"));
		// Sending the ranking again, then waiting, is what carries the new name to the server
		// before the second player starts.
		GameManager.getInstance().UpdateRankingData();
		first.Do("wait 0.5");

		GameRun second = Player(0);
		Assert.Equal(2, SaveLoad.MySystemData.getID());
		second.Do("tap UnderUI/4", "wait 2");
		Assert.True(Shows("MyRankLabel: マイランク / 2位"));
		Assert.Equal(2, SaveLoad.MySystemData.GetMaxUser());
		string[] rows = Commands.Show().Where(l => l.Contains("Ranker(Clone)/My")).ToArray();
		// Only the text after ": " is compared, and any battle-power value is reduced to its
		// label, since it depends on the party.
		Assert.Equal(new[] { "1:アリス", "スコア:500", "戦闘力:", "2:", "スコア:0", "戦闘力:" },
			rows.Select(l => l.Substring(l.IndexOf(": ") + 2)).Select(t => t.StartsWith("戦闘力:") ? "戦闘力:" : t));
		UISprite[] icons = UI_RANK.main.GetComponentsInChildren<UISprite>().Where(s => s.transform.parent.name == "Ranker(Clone)").ToArray();
		Assert.Equal("yusya,mahou,senshi", string.Join(",", icons.Take(3).Select(s => s.spriteName)));

		second.Do("tap TopRankingButton");
		Assert.Equal(new long[] { 1, 2 }, SaveLoad.RankingData.GetTopRanking().Select(r => r.Id));
		Assert.Equal(new long[] { 1, 2 }, SaveLoad.RankingData.GetAroundRanking().Select(r => r.Rank));
		second.Do("tap UI_RANK(Clone)/TurnButton");
		Assert.False(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_RANK));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ANewSavePostsNothingUntilTheFirstPartyIsChosenThenItsNamedRecord()
	{
		StringWriter log = new StringWriter();
		server.Log = log;
		GameRun run = new GameRun();
		run.Do("touch 1 1", "wait 2", "tap SkipButton", "wait 2");
		Assert.True(UIManager.getInstance().is_UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT));
		// Nothing reaches the server log while the party is still being chosen.
		Assert.Equal("", log.ToString());
		run.Do("tap CharaButtons/0", "tap CharaButtons/1", "tap CharaButtons/2", "tap okButton", "type アリス", "tap YesButton", "wait 1");
		Assert.Equal(1, SaveLoad.MySystemData.getID());
		Assert.Equal("アリス", SaveLoad.RankingData.GetTopRanking().Single().Name);
	}

	[Fact]
	public void WithTheServerStoppedThereAreNoListsAndTheRankingButtonStaysOff()
	{
		server.Stop();
		GameRun run = Player(0);
		run.Do("wait 1");
		// Without a server no id is assigned (−1), the lists stay empty and the ranking button is
		// disabled.
		Assert.Equal(-1, SaveLoad.MySystemData.getID());
		Assert.False(GameManager.getInstance().GetRankingSuccess() || RankButton().enabled);
		Assert.Empty(SaveLoad.RankingData.GetTopRanking());
		Assert.Contains("disabled", run.Do("tap UnderUI/4"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PresentGivesOrbsOnceADayAndTwitterOrFacebookGivesThemAgain()
	{
		GameRun run = Player(0);
		long orbs = SaveLoad.MaterialData.GetCristal();
		run.Do("tap UnderUI/4", "wait 2");
		Assert.True(Shows("RankingPresentButton/Label: 報酬 30個"));
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		// Standard error is redirected to capture the OpenURL line and restored in finally even if
		// a tap throws.
		Console.SetError(log);
		try
		{
			run.Do("tap RankingPresentButton", "tap YesButton", "wait 0.1", "tap TwitterButton", "wait 0.1");
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=", log.ToString());
		// The present gives 30 and sharing on Twitter gives 30 more, so the orbs rise by 60. The
		// tutorial help moves to 9 and the button waits until the next day.
		Assert.Equal(orbs + 60, SaveLoad.MaterialData.GetCristal());
		Assert.False(SaveLoad.MaterialData.IsRankingPresent());
		Assert.Equal(9, SaveLoad.GetTutorialHelp());
		Assert.True(Shows("RankingPresentButton/Label: 明日まで待ちな!"));
		Assert.Contains("disabled", run.Do("tap RankingPresentButton"));

		// The reload shows that both the orbs and the used present were saved.
		GameRun again = new GameRun(Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		Assert.Equal(orbs + 60, SaveLoad.MaterialData.GetCristal());
		Assert.False(SaveLoad.MaterialData.IsRankingPresent());
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(1, 1000, 30)]
	[InlineData(10, 1000, 26)]
	[InlineData(11, 1000, 24)]
	[InlineData(100, 1000, 22)]
	[InlineData(101, 1000, 20)]
	[InlineData(300, 1000, 18)]
	[InlineData(500, 1000, 16)]
	[InlineData(600, 1000, 14)]
	[InlineData(800, 1000, 12)]
	[InlineData(801, 1000, 10)]
	[InlineData(2, 2, 10)]
	public void PresentFollowsTheRanksPercentileOfAllPlayers(int rank, int players, int present)
	{
		// The save is reset before each case so only the rank and player count set here decide the
		// result. For example, rank 1 of 1000 gives 30, rank 801 of 1000 gives 10, and rank 2 of 2
		// also gives 10.
		SaveLoad._InitializeSaveData();
		SaveLoad.MySystemData.setRank(rank);
		SaveLoad.MySystemData.SetMaxUser(players);
		int got;
		string msg;
		new RankingPresentCalculation().Calculation(out got, out msg);
		Assert.Equal(present, got);
		Assert.EndsWith(present + "個", msg);
	}
}
