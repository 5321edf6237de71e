/*
 * Holds shared definitions for treasure rewards: the reward kind enum, name tables and
 * TreasureData, a plain record of one reward. TreasureBoxManager derives from this class and reads
 * these tables when granting rewards.
 */
using UnityEngine;

public class TreasureBoxDataBase : MonoBehaviour
{
	public const int TRESURE_KIND_MAX = 3;

	public enum ITEM_KIND
	{
		ITEM_NOEN,
		ITEM_SKILL,
		ITEM_CHARA,
		ITEM_GOLD,
		ITEM_KEY,
		ITEM_EVOL_STONE,
		ITEM_SPECIAL,
		ITEM_CRISTAL,
		
	};
	/// <summary>
	/// ITEM_KEY rewards index this array and TREASURE_DETAILS by itemId, so ids must be 0 to 4.
	/// </summary>
	public static string[] SKILL_BOCK_NAMES = new string[] { "スキル書Lv1", "スキル書Lv2", "スキル書Lv3", "スキル書Lv4", "奥義書"};

	public static string[] TREASURE_DETAILS = new string[] { "スキル書Lv1", "スキル書Lv2", "スキル書Lv3", "スキル書Lv4", "奥義書" };
	
	public static string EVOL_ITEM_NAME = "Lvの種";
	public static string MONEY_NAME = "ゴールド";
	public static string ITEM_SPECIAL_NAME = "どうぐ";

	public class TreasureData
	{
		public ITEM_KIND itemKind;
		public int itemId = 0;
		/// <summary>
		/// This is a weight in the cumulative random pick in TreasureBoxManager; the weights need
		/// not add up to 100.
		/// </summary>
		public float itemPar = 0.0f;
		public int itemVal = 0;
		public int itemMaxVal = 0;
		public SkillStatusFixingManager.CHARA_KIND charaKind;

		public TreasureData(ITEM_KIND item, int id, float par, int val = 0, int maxVal = 0, SkillStatusFixingManager.CHARA_KIND chara = SkillStatusFixingManager.CHARA_KIND.NONE)
		{
			itemKind = item;
			itemId = id;
			itemPar = par;
			itemVal = val;
			Library.LogNumber("TreasureData itemVal " + itemVal, 14);

			itemMaxVal = maxVal;
			charaKind = chara;
		}
	}
}
