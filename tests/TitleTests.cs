/*
 * Drives the title screen with GameRun commands. On a new save, a touch fades out and loads the
 * opening. Once story progress reaches the opening's end, a fresh run on the same save loads the
 * game instead.
 */
using StandIn;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TouchFadesOutToOpeningOnNewSaveAndToGameOnceStoryHasBegun()
	{
		GameRun run = new GameRun();
		run.Do("touch 320 480", "wait 0.5");
		Assert.EndsWith("| quit" + System.Environment.NewLine, run.Do("wait soon"));
		Assert.Empty(run.Loaded);
		Assert.True(FadeMove.main.transform.Find("feadObj").gameObject.activeSelf);
		run.Do("wait 1");
		Assert.Equal(new[] { "opening" }, run.Loaded);

		SaveLoad.MySystemData.storyProgress = (int)SaveStoryTool.STORY_PROGRESS.OPENING_END;
		SaveLoad.SaveAll();
		GameRun again = new GameRun(System.Environment.GetEnvironmentVariable("YUDORA_PREFS"));
		again.Do("wait 1");
		Assert.Empty(again.Loaded);
		again.Do("touch 100 100", "wait 1.5");
		Assert.Equal(new[] { "game" }, again.Loaded);
		Assert.Empty(Engine.Exceptions);
	}
}
