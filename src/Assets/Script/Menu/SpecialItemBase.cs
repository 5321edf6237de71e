/*
 * Describes one special item: its id, name, icon, power, rank, effect type, owning character and
 * source place. It also holds static lookup tables keyed by place and a helper that maps a rank to
 * a color.
 */
using UnityEngine;


public class SpecialItemBase {
	public enum SPECIAL_ITEM_TYPE{

		DAMAGE_ADD,
		ATTACK_UP,
		TIME_UP,
		MONEY_UP,
		EXP_UP,
		CRITICAL_UP
	}


	public enum SPECIAL_ITEM_PLACE{
		PRIVATE = 0 ,

		BREAVER  ,
		SENSHI ,
		MAHOU,
		BUDOUKA,
		SAMURAI,
		HIME,
		PICHAN,

		GRASS,
		CAVE,
		SEA,
		GRAVE,
		DARK_CASTLE,
		SLIME,
		GOLEM,
		KUZIRA,
		HONE,
		DRAGON,
		NUM
	}

	/// <summary>
	/// Indexed by SPECIAL_ITEM_PLACE value. This array and ItemPlaceNamePict each have 18 entries,
	/// one for every member before NUM.
	/// </summary>
	public static string[] ItemPlaceNameText = new string[]{
		"民家ガチャ" ,
		"城ガチャ" ,
		"城ガチャ" ,
		"城ガチャ" ,
		"城ガチャ" ,
		"城ガチャ" ,
		"城ガチャ" ,
		"城ガチャ" ,

		"草原" ,
		"洞窟" ,
		"海" ,
		"墓" ,
		"魔王城" ,

		"スライム" ,
		"ゴーレム" ,
		"ホエル" ,
		"ムクロ" ,
		"魔王"
	};

	public static string[] ItemPlaceNamePict = new string[]{
		"taru",
		"yusya",
		"senshi" ,
		"mahou" ,
		"budou" ,
		"samurai",
		"hime",
		"pichan",


		
		"ene_slime_g1" ,
		"ene_slime_g1" ,
		"ene_slime_g1" ,
		"ene_slime_g1" ,
		"ene_slime_g1" ,

		"slimeKing" ,
		"slimeKing" ,
		"slimeKing" ,
		"slimeKing" ,
		"slimeKing" 
	};

	public int id{get;private set;}
	public string name{get;private set;}
	public string details{get;private set;}
	public string itemIcon{get;private set;}
	public float power{get;private set;}

	public int Rank {get;private set;}
	public SPECIAL_ITEM_TYPE specialItemType{get;private set;}
	public SkillStatusFixingManager.CHARA_KIND charaKind{get;private set;}
	public SPECIAL_ITEM_PLACE Special_Item_Place{get;private set;}

	/// <summary>
	/// Every property has a private setter that is assigned only here, so an item's values never
	/// change after construction.
	/// </summary>
	public SpecialItemBase(
		int idVal,
		string nameVal,		float powerVal,
		string itemIconVal,
		SPECIAL_ITEM_TYPE specialItemTypeVal,
		SkillStatusFixingManager.CHARA_KIND charaKindVal,
		string detailsVal,
		SPECIAL_ITEM_PLACE item_prace,
		int RankVal){
		
		id	= idVal;
		name	= nameVal;
		details = detailsVal;
		itemIcon = itemIconVal;
		power = powerVal;
		specialItemType = specialItemTypeVal;

		charaKind = charaKindVal;
		Special_Item_Place = item_prace;

		Rank = RankVal;
	}


	/// <summary>
	/// Maps ranks 0 to 5 to a bracketed RGB hex tag; for example, rank 3 gives "[ff44ff]". Any
	/// other rank returns an empty string.
	/// </summary>
	public static string MakeRankColor(int rank){
		
		string color = string.Empty;
		switch (rank) {
		case 0:
			color = "[ffffff]";
			break;
			
		case 1:
			color = "[44ff44]";
			break;
			
		case 2:
			color = "[8888ff]";
			break;
			
		case 3:
			color = "[ff44ff]";
			break;
			
		case 4:
			color = "[ff0000]";
			break;
			
		case 5:
			color = "[ffff00]";
			break;
			
			
		}
		return color;
	}
}
