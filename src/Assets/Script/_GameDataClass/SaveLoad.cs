/*
 * Holds the three saved objects in static fields and wraps reads and changes of the party, skill,
 * awakening, time and counter values stored in them. InitializeAuto or _InitializeSaveData must
 * run before any other member, because the rest read MySystemData, MaterialData or
 * CharaStatusData. Changes stay in memory until SaveAll writes all three under their keys. The
 * damage, HP and battle-power helpers combine skill level, awakening and character level in
 * integer percent steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// セーブデータの窓口 (ASerialize で PlayerPrefs に保存する)
/// </summary>
//===============================================================
public static class SaveLoad
{
	/// <summary>
	/// Each object is saved under its own key; only the system key is checked when deciding whether
	/// a save exists.
	/// </summary>
	const string SYSTEM_KEY = "SaveSystemData";
	const string MATERIAL_KEY = "SaveLoadMaterial";
	const string CHARA_STATUS_KEY = "SaveLoadCharaStatus";

	//パーティの人数
	public const int MAX_PARTY_NUM = 3;
	//パーティの空き
	public const int PARTY_EMPTY = 100;
	//キャラ1人のスキルの数
	public const int SKILL_NUM = 6;
	//覚醒Lv が効くのはここまで
	const int AWAKENING_MAX = 10;

	//スキルLv 1 ごとに上がる威力 (%)
	const int SKILL_LEVEL_POWER_PAR = 10;
	//覚醒Lv 1 ごとに上がる威力 (スキルLv の分の %)
	const int AWAKENING_POWER_PAR = 20;
	//キャラLv 1 ごとに上がる攻撃力 (%)
	const int PLAYER_LEVEL_POWER_PAR = 5;
	//HP (バトルの秒数) とキャラLv 1 ごとに増える分
	const float PLAYER_BASE_HP = 20f;
	const float PLAYER_LEVEL_HP = 0.2f;
	//スキルLvアップのお金 = SKILL_MONEY × (スキル番号 + 1) × Lv²
	const int SKILL_MONEY = 100;
	//育成クエストのシャッフルの間隔 (分)
	const int SPECIAL_SHUFFLE_MINUTES = 30;

	//汎用の値 (SaveSystemData.saveDataVal の添字)
	public enum SAVE_KIND
	{
		CONFIG_GUM_GETCHECK,
		KIND_FREE_RESET,
		KIND_STAGE_CLEAR,
		KIND_FREE_GACHA,
		MAX,
	}

	//時刻 (SaveSystemData.saveDataValLong の添字, DateTime の Ticks)
	//番号は保存データの添字なので変えない
	public enum SAVE_LONG_KIND
	{
		/// <summary>
		/// Values are fixed indexes into saveDataValLong, and MAX follows the last one, so it is
		/// 15.
		/// </summary>
		KIND_LONG_STAGE_RESET = 0,
		KIND_LONG_FREE_GACHA = 12,
		KIND_LONG_RANDOM_STAGE_RESET = 14,
		MAX,
	}

	public static SaveSystemData MySystemData;
	public static SaveLoadMaterial MaterialData;
	public static SaveLoadCharaStatus CharaStatusData;

	//MySystemData を見る窓口 (これ自体は保存しない)
	public static SaveLoad_Ranking RankingData;
	/// <summary>
	/// Both are rebuilt by SettingSystemDataView in both load paths, so they wrap the current
	/// MySystemData.
	/// </summary>
	public static SaveLoadGacha GachaData;

	//セーブデータを読む。なければ新しく作る
	public static void InitializeAuto()
	{
		if (ASerialize.Exist(SYSTEM_KEY))
		{
			MySystemData = ASerialize.Load<SaveSystemData>(SYSTEM_KEY);
			MaterialData = ASerialize.Load<SaveLoadMaterial>(MATERIAL_KEY);
			// Assumes the material and character keys exist whenever the system key does.
			CharaStatusData = ASerialize.Load<SaveLoadCharaStatus>(CHARA_STATUS_KEY);
			SettingSystemDataView();
		}
		else
		{
			_InitializeSaveData();
		}
	}

	//新しいゲームのデータにする
	public static void _InitializeSaveData()
	{
		MySystemData = new SaveSystemData();
		MaterialData = new SaveLoadMaterial();
		CharaStatusData = new SaveLoadCharaStatus();
		SettingSystemDataView();
		// A new game is written at once, so the next InitializeAuto finds the system key.
		SaveAll();
	}

	public static void SaveAll()
	{
		ASerialize.Save(SYSTEM_KEY, MySystemData);
		ASerialize.Save(MATERIAL_KEY, MaterialData);
		ASerialize.Save(CHARA_STATUS_KEY, CharaStatusData);
	}

	static void SettingSystemDataView()
	{
		RankingData = new SaveLoad_Ranking(MySystemData);
		GachaData = new SaveLoadGacha(MySystemData);
	}

	public static int GetStoryProgress()
	{
		return MySystemData.storyProgress;
	}

	//パーティ (index 番目のキャラの種類, PARTY_EMPTY = 空き)
	public static int Get_Party_List(int index)
	{
		return MySystemData.party_List[index];
	}

	public static void set_party_List(int index, int charaId)
	{
		MySystemData.party_List[index] = charaId;
	}

	public static List<int> get_player_Id_List()
	{
		return MySystemData.party_List;
	}

	//スキルLv (0 = 未修得)。0番のスキルLv がキャラの「スキルLv」
	public static int get_skill_Level(int charaId, int skill)
	{
		return MySystemData.skill_Levels[charaId, skill];
	}

	public static void add_skill_Levels(int charaId, int skill)
	{
		MySystemData.skill_Levels[charaId, skill]++;
	}

	//スキルの最大Lv = キャラLv ÷ 6 + 3
	public static int GetSkillMaxLevel(int charaId, int skill)
	{
		// Integer division: Lv13 gives 13 / 6 + 3 = 5, and Lv1 to Lv5 allow 3.
		return CharaStatusData.Get_player_Levels(charaId) / 6 + 3;
	}

	//次のLvに上げるお金
	public static int getSkillLevelUpMoney(int charaId, int skill)
	{
		int level = get_skill_Level(charaId, skill);
		// Skill 0 at Lv3 costs 100 × 1 × 9 = 900, skill 2 at Lv3 costs 2700, and an unlearned
		// skill at Lv0 costs 0.
		return SKILL_MONEY * (skill + 1) * level * level;
	}

	//キャラのスキルLv (0番) を上げられるか
	public static bool IsOkSkillLevelUp(int charaId)
	{
		int level = get_skill_Level(charaId, 0);
		if (level >= GetSkillMaxLevel(charaId, 0))
		{
			return false;
		}
		// Only the skill-0 level is checked, against both the level cap and the gold held.
		return MaterialData.getGold() >= getSkillLevelUpMoney(charaId, 0);
	}

	//パーティの誰かのスキルLv を上げられるか
	public static bool IsOkCharaLevelUp()
	{
		foreach (int charaId in MySystemData.party_List)
		{
			if (charaId != PARTY_EMPTY && IsOkSkillLevelUp(charaId))
			{
				return true;
			}
		}
		return false;
	}

	//覚醒
	public static int GetSkillAwakening(int charaId, int skill)
	{
		return MySystemData.skill_Awakening[charaId, skill];
	}

	public static int GetSkillAwakeningPar(int charaId, int skill)
	{
		return MySystemData.skill_AwakeningPar[charaId, skill];
	}

	//スキルを手に入れた: 未修得なら覚える (1 を返す)。覚えていれば覚醒率を足し、100% をこえたら覚醒 (2 を返す)。それ以外は 0
	public static int AddSkillAwakeningPar(int charaId, int skill, int add)
	{
		if (get_skill_Level(charaId, skill) <= 0)
		{
			MySystemData.skill_Levels[charaId, skill] = 1;
			return 1;
		}

		// For example a rate of 90 plus 25 becomes 115, then 15 with one more awakening; one call
		// awakens at most once and leaves any excess in the rate.
		MySystemData.skill_AwakeningPar[charaId, skill] += add;
		if (MySystemData.skill_AwakeningPar[charaId, skill] < 100)
		{
			return 0;
		}
		MySystemData.skill_AwakeningPar[charaId, skill] -= 100;
		MySystemData.skill_Awakening[charaId, skill]++;
		return 2;
	}

	//覚醒率の上がる分: 覚醒Lv が上がるほど少ない (100 を分けて、その倍までの乱数)
	public static int CalculationAddSkillAwakeningPoint(int charaId, int skill)
	{
		// Awakening 0 gives a base of 100 / 2 = 50 and awakening 3 gives 100 / 5 = 20, each plus a
		// random amount from Library.getRandomInt(0, point).
		int point = 100 / (GetSkillAwakening(charaId, skill) + 2);
		return point + Library.getRandomInt(0, point);
	}

	//威力: スキルLv (0番) でそのキャラの全スキルが上がる
	public static int GetSkillLevelPower(int power, SkillStatusFixingManager.CHARA_KIND kind)
	{
		// Multiplying before dividing keeps precision: power 200 at skill Lv3 gives 200 × 3 × 10 /
		// 100 = 60.
		return power * get_skill_Level((int)kind, 0) * SKILL_LEVEL_POWER_PAR / 100;
	}

	//覚醒するとスキルLv の分に比例して上がる
	public static int GetAwakeningPower(int skillLevelPower, SkillStatusFixingManager.CHARA_KIND kind, int skill)
	{
		// Awakening above 10 counts as 10; a level bonus of 60 with awakening 2 gives 60 × 2 × 20
		// / 100 = 24.
		int awakening = Math.Min(GetSkillAwakening((int)kind, skill), AWAKENING_MAX);
		return skillLevelPower * awakening * AWAKENING_POWER_PAR / 100;
	}

	//キャラLv で上がる攻撃力 (%)
	public static int GetPlayerLevelPower(SkillStatusFixingManager.CHARA_KIND kind)
	{
		// Lv1 adds nothing; Lv11 gives 50, which GetPlayerAttakPar turns into 0.5.
		return (CharaStatusData.Get_player_Levels((int)kind) - 1) * PLAYER_LEVEL_POWER_PAR;
	}

	public static float GetPlayerAttakPar(SkillStatusFixingManager.CHARA_KIND kind)
	{
		return GetPlayerLevelPower(kind) / 100f;
	}

	//HP はキャラLv で増え、どうぐの分を足す (SettingCharaStatus が GetAddHp の分を引いて出す)
	public static float GetPlayerHP(SkillStatusFixingManager.CHARA_KIND kind)
	{
		// Lv11 gives 20 + 10 × 0.2 = 22 seconds before the item bonus is added.
		return PLAYER_BASE_HP + (CharaStatusData.Get_player_Levels((int)kind) - 1) * PLAYER_LEVEL_HP
			+ GameManager.getInstance().specialItemDataBase.GetAddHp((int)kind);
	}

	//スキルの威力。0番以外はそのスキル自身のLv の分も上がる
	public static int GetSkillUIDamage(int skill, SkillStatusFixingManager.CHARA_KIND kind)
	{
		int power = SkillStatusFixingManager.getInstance().getSkillData(kind).getSkillPower(skill);
		int levelPower = GetSkillLevelPower(power, kind);
		// Continuing the examples, power 200 with bonuses of 60, 24 and 200 × 0.5 = 100 gives 384.
		int damage = power + levelPower + GetAwakeningPower(levelPower, kind, skill) + (int)(power * GetPlayerAttakPar(kind));
		if (skill != 0)
		{
			// A non-zero skill at its own Lv2 adds 200 × 1 × 10 / 100 = 20 more; Lv0 or Lv1 adds
			// nothing.
			damage += power * Math.Max(get_skill_Level((int)kind, skill) - 1, 0) * SKILL_LEVEL_POWER_PAR / 100;
		}
		return damage;
	}

	//戦闘力: パーティ1人ごとに 覚えたスキルの威力の合計 × HP ÷ 10
	public static long CalculationBattlePoint()
	{
		long point = 0;
		foreach (int charaId in MySystemData.party_List)
		{
			if (charaId == PARTY_EMPTY)
			{
				continue;
			}

			SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)charaId;
			long damage = 0;
			for (int skill = 0; skill < SKILL_NUM; skill++)
			{
				if (get_skill_Level(charaId, skill) >= 1)
				{
					damage += GetSkillUIDamage(skill, kind);
				}
			}
			// Each member is truncated separately: a damage sum of 384 with HP 22 gives 844.8,
			// counted as 844.
			point += (long)(damage * GetPlayerHP(kind) / 10f);
		}
		return point;
	}

	//時刻: 保存した日付から日が変わったか
	public static bool IsOneDayCheck(SAVE_LONG_KIND kind)
	{
		// Compares local calendar dates, so any time stored on an earlier day counts, and a stored
		// 0 (year 1) always counts.
		return new DateTime(MySystemData.saveDataValLong[(int)kind]).Date < DateTime.Now.Date;
	}

	//保存した時刻からたった時間 (kind は SAVE_LONG_KIND の番号)
	public static TimeSpan getRestTimeSpan(int kind)
	{
		// Elapsed time from the stored ticks to now; a stored 0 gives the whole span since year 1.
		return new TimeSpan(DateTime.Now.Ticks - MySystemData.saveDataValLong[kind]);
	}

	//育成クエストのシャッフルは SPECIAL_SHUFFLE_MINUTES 分に1回
	public static bool IsOK_ResetSpecialShuffle()
	{
		return getRestTimeSpan((int)SAVE_LONG_KIND.KIND_LONG_RANDOM_STAGE_RESET).TotalMinutes >= SPECIAL_SHUFFLE_MINUTES;
	}

	//リベンジボスのステージ
	public static void addBossStage(int stageId)
	{
		// Duplicates are skipped so each stage appears once; removeBossStage does nothing for an
		// id that is not in the list.
		if (!MySystemData.raidStageList.Contains(stageId))
		{
			MySystemData.raidStageList.Add(stageId);
		}
	}

	public static void removeBossStage(int stageId)
	{
		MySystemData.raidStageList.Remove(stageId);
	}

	public static List<int> getRaidStageList()
	{
		return MySystemData.raidStageList;
	}

	//チュートリアルの段階
	public static int GetTutorialHelp()
	{
		return MySystemData.tutorialHelp;
	}

	public static void SetTutorialFirstHelp(int step)
	{
		MySystemData.tutorialHelp = step;
	}

	//負けた回数
	public static int GetLose()
	{
		return MySystemData.loseNum;
	}

	public static void AddLose()
	{
		MySystemData.loseNum++;
	}

	public static string GetUserName()
	{
		return MySystemData.name;
	}
}
