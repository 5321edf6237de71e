/*
 * Serializable store for gold, orbs, score, skill-book counts and two timestamps in ticks. The Add
 * methods add with no upper limit. The gold bonus reads the stage clear count from
 * SaveLoad.MySystemData. The ad and ranking-reward checks compare the stored ticks with
 * DateTime.Now.
 */
using System;

//===============================================================
/// <summary>
/// 素材のセーブデータ (お金・オーブ・スコア・スキル書、動画広告とランキング報酬の時刻)
/// </summary>
//===============================================================
[Serializable]
public class SaveLoadMaterial
{
	//動画広告を次に見れるまでの分
	const int MOVIE_WAIT_MINUTES = 30;

	long gold;
	long cristal;
	long score;
	/// <summary>
	/// Sized to the number of skill-book names, so a kind outside that table throws.
	/// </summary>
	long[] skillBock = new long[TreasureBoxDataBase.SKILL_BOCK_NAMES.Length];

	//最後に動画を見た時刻・ランキング報酬をもらった時刻 (Ticks)
	long movieShowTime;
	long rankingPresentTime;

	//お金
	public long getGold()
	{
		return gold;
	}

	public void addGold(long val)
	{
		gold += val;
	}

	public void delGold(int val)
	{
		gold -= val;
	}

	//もらえるお金: クリアしたクエストの数だけ % 上乗せ (maxPar % まで)
	public long CalculationAddGold(long val, int maxPar)
	{
		return CalculationAddGold(val, maxPar, true);
	}

	public long CalculationAddGold(long val, int maxPar, bool isClearBonus)
	{
		if (!isClearBonus)
		{
			return val;
		}

		int par = Math.Min(SaveLoad.MySystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_STAGE_CLEAR), maxPar);
		// Integer percent, truncated. With val 1000, 30 clears and maxPar 20, par = 20, so the
		// result is 1000 + 200 = 1200.
		return val + val * par / 100;
	}

	//オーブ
	public long GetCristal()
	{
		return cristal;
	}

	public void AddCristal(long val)
	{
		cristal += val;
	}

	//スコア (ランキング)
	public long GetScore()
	{
		return score;
	}

	public void AddScore(long val)
	{
		score += val;
	}

	//スキル書 (種類は TreasureBoxDataBase.SKILL_BOCK_NAMES の添字)
	public long GetSkillBock(int kind)
	{
		return skillBock[kind];
	}

	public void AddSkillBock(int kind, int num)
	{
		skillBock[kind] += num;
	}

	public bool IsHaveSkillBock()
	{
		// True as soon as any kind has at least one book.
		return Array.Exists(skillBock, x => x >= 1);
	}

	//動画広告: 見てから MOVIE_WAIT_MINUTES 分たったらまた見れる
	public bool IsMovieShow()
	{
		// movieShowTime starts at 0 ticks, so the span is huge and the first ad is always
		// available.
		return new TimeSpan(DateTime.Now.Ticks - movieShowTime).TotalMinutes >= MOVIE_WAIT_MINUTES;
	}

	public void SetMovieShowTime()
	{
		movieShowTime = DateTime.Now.Ticks;
	}

	//ランキング報酬: 順位があれば1日1回 (日付が変わったらまたもらえる)
	public bool IsRankingPresent()
	{
		if (SaveLoad.MySystemData.getRanking() <= 0)
		{
			return false;
		}
		// Compares calendar dates, not 24-hour spans. A reward taken at 23:59 can be taken again
		// at 00:00. At 0 ticks the date is year 1, so the first check passes.
		return new DateTime(rankingPresentTime).Date < DateTime.Now.Date;
	}

	public void SettingRankingPresentTimer()
	{
		rankingPresentTime = DateTime.Now.Ticks;
	}
}
