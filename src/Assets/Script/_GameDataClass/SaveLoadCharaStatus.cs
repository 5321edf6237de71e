//===============================================================
/// <summary>
/// キャラごとの経験値のセーブデータ (Lv は経験値から決まる)
/// </summary>
//===============================================================
[System.Serializable]
public class SaveLoadCharaStatus
{
	//Lv n になる経験値 (合計) = EXP_BASE × (n - 1)²
	const long EXP_BASE = 1000;

	/// <summary>
	/// Total experience for each character kind, indexed by charaId; the level is always worked out
	/// from it, never stored.
	/// </summary>
	long[] player_Exps = new long[(int)SkillStatusFixingManager.CHARA_KIND.CHARA_MAX];

	public long Get_player_Exps(int charaId)
	{
		return player_Exps[charaId];
	}

	public void Add_player_Exps(int charaId, long exp)
	{
		player_Exps[charaId] += exp;
	}

	public int Get_player_Levels(int charaId)
	{
		int level = 1;
		// Raises the level while the total reaches the next threshold. With 4500 exp, Lv2 needs
		// 1000 and Lv3 needs 4000, but Lv4 needs 9000, so the result is 3.
		while (player_Exps[charaId] >= GetLevelExp(level + 1))
		{
			level++;
		}
		return level;
	}

	//次のLvになる経験値 (合計)
	public long GetPlayerNextExp(int charaId)
	{
		return GetLevelExp(Get_player_Levels(charaId) + 1);
	}

	//今のLvになった経験値 (合計)
	public long GetBeforePlayerNextExp(int charaId)
	{
		return GetLevelExp(Get_player_Levels(charaId));
	}

	//パーティの index 番目のキャラ
	public int GetPartyCharaId(int index)
	{
		return SaveLoad.Get_Party_List(index);
	}

	static long GetLevelExp(int level)
	{
		// Lv1 needs 0, so zero exp is level 1; Lv5 needs 1000 × 16 = 16000.
		return EXP_BASE * (level - 1) * (level - 1);
	}
}
