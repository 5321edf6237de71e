/*
 * Holds the game's fixed character and skill tables and a parser for drop-table columns.
 * CsvLoadBase turns slash-separated drop columns into TreasureData entries and sorts each one into
 * either the guaranteed list or the chance-based list of a DropData. SkillFixingBase collects one
 * character's profile text and an ordered list of SkillData, each with an Awakening_Skill whose
 * percent and power grow with level. SkillStatusFixingManager builds one SkillFixingBase per
 * playable character in Awake, stores itself in a static field, and hands the tables out by
 * CHARA_KIND, so lookups only work after that Awake has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;




public class CsvLoadBase {
	/// <summary>
	/// Reads drop entries from columns[index] onward and stops at an empty column or the end of the
	/// array; index is a copy, so the caller's position does not move. Each column is split on '/'
	/// into kind, id, per and val, then optional fields. With four parts, maxVal equals val and
	/// skillKind is CHARA_MAX. With five parts, part 4 is the skill kind. With six or more, part 4
	/// is maxVal and part 5 is the skill kind. Fewer than four parts, non-numeric numbers or
	/// unknown enum names throw.
	/// </summary>
	protected void LoadDropItemData(DropData drop , string[] columns, int index) {

				//ドロップテーブルの読み込み処理
				while (index < columns.Length) {
						if (columns [index ] == string.Empty) {
								break;
						}
						string dropinfos = columns [index ];
						string[] splitInfo = dropinfos.Split ('/');
						int infosIndex = 0;

						// Enum.Parse is called with ignoreCase true, so the kind name may be
						// written in any letter case.
						TreasureBoxDataBase.ITEM_KIND kind = (TreasureBoxDataBase.ITEM_KIND)Enum.Parse (
								typeof(TreasureBoxDataBase.ITEM_KIND), splitInfo [infosIndex], true);
						int id = int.Parse (splitInfo [infosIndex + 1]);
						int per = int.Parse (splitInfo [infosIndex + 2]);
						int val = int.Parse (splitInfo [infosIndex + 3]);
						int maxVal = val;
						if (splitInfo.Length >= 6) {
								maxVal = int.Parse (splitInfo [infosIndex + 4]);
						}
						SkillStatusFixingManager.CHARA_KIND skillKind = SkillStatusFixingManager.CHARA_KIND.CHARA_MAX;
						// The skill kind's slot depends on the part count, because maxVal takes
						// slot 4 when six parts exist. Example: X/12/250/5/8/CHARA_HIME, where X
						// names an ITEM_KIND member, gives id 12, per 250, val 5, maxVal 8 and
						// skillKind CHARA_HIME.
						if (splitInfo.Length >= 5) {
								skillKind = (SkillStatusFixingManager.CHARA_KIND)Enum.Parse (
									typeof(SkillStatusFixingManager.CHARA_KIND), splitInfo [infosIndex + (splitInfo.Length >= 6 ? 5 : 4)], true);
						}
						TreasureBoxDataBase.TreasureData treasureData = 
								new TreasureBoxDataBase.TreasureData (kind, id, per, val, maxVal , skillKind);

						// A per of 1000 or more marks a guaranteed drop, so the example's 250 goes
						// to TreasureDataList instead. 1000 is also the value of
						// SkillStatusFixingManager.MAX_PAR.
						if (per >= 1000) {
								drop.fixednessTreasureDataList.Add (treasureData);
						} else {
								drop.TreasureDataList.Add (treasureData);
						}



						index++;
				}	
		}

	/// <summary>
	/// Result container for LoadDropItemData; the constructor creates both lists empty so that
	/// entries can be added right away.
	/// </summary>
	public class DropData {
		public List<TreasureBoxDataBase.TreasureData> TreasureDataList;
		public List<TreasureBoxDataBase.TreasureData> fixednessTreasureDataList;

		public DropData() {
			TreasureDataList = new List<TreasureBoxDataBase.TreasureData> ();
			fixednessTreasureDataList = new List<TreasureBoxDataBase.TreasureData> ();
		}
	}
}

public class SkillFixingBase{
	public enum SKILL_TARGET{
		NONE,
		BOSS
	}

	/// <summary>
	/// Display names indexed by AWAKENING_SKILL_KIND: five entries for its five members, with the
	/// empty string at NONE.
	/// </summary>
	public static string[] AWAKENING_SKILL_NAME = new string[]{
		string.Empty,
		"スタン",
		"クリティカル",
		"攻撃力ダウン",
		"防御力ダウン"
	};
	
	/// <summary>
	/// Descriptions in the same order as AWAKENING_SKILL_NAME, so one AWAKENING_SKILL_KIND value
	/// indexes both.
	/// </summary>
	public static string [] AWAKENING_SKILL_DETAIL = new string[]{
		string.Empty,
		"時々一定時間敵の攻撃ゲージを止める",
		"時々約２倍のダメージ",
		"時々敵の攻撃力を下げる",
		"時々敵の受けるダメージを増やす"
	};

	public enum AWAKENING_SKILL_KIND
	{
		NONE,
		STAN,
		CRITICAL,
		ATK_DOWN,
		DEF_DOWN
	}

	/// <summary>
	/// Level-scaled bonus attached to a skill: a base value plus a per-level step, with percent and
	/// power computed the same way.
	/// </summary>
	public class Awakening_Skill
	{
		public Awakening_Skill(int basePer, int addper, int basePower, int addPower , AWAKENING_SKILL_KIND kind){
			this.basePercent = basePer;
			this.addPercent = addper;
			this.basePower = basePower;
			this.addPower = addPower;
			this.kind = kind;
		}
	

		public int basePercent{get;private set;}
		public int addPercent{get;private set;}

		public int basePower{get;private set;}
		public int addPower{get;private set;}
		public AWAKENING_SKILL_KIND kind{get;private set;}
		
		/// <summary>
		/// Levels above 10 count as 10, so growth stops there; levels below 10, negatives included,
		/// pass through unchanged. With basePercent 10 and addPercent 1, level 3 gives 13 and level
		/// 12 gives 20.
		/// </summary>
		public int GetPercent(int level){

			if (level >= 10)
				level = 10;
			return basePercent + addPercent * level;
		}
		
		/// <summary>
		/// Capped the same way as GetPercent; with basePower 200 and addPower 5, any level of 10 or
		/// more gives 250.
		/// </summary>
		public int GetPower(int level){	
			if (level >= 10)
				level = 10;
			return basePower + addPower * level;
		}
	}
	
	/// <summary>
	/// One skill's entry. In the manager's tables the five ordinary skills have skill_percents
	/// 1000, and the sixth has 0 with skill_SpecialFlags true.
	/// </summary>
	public class SkillData 
	{
		public int skill_percents;
		public float skill_max_delays ;

		public int skillPower;
		
		//スキルの効果の大きさ
		public int skill_Area;
		
		public string Name;
		public string skill_details;
		public Awakening_Skill skill_Awakening;

		public SKILL_TARGET skill_Target = SKILL_TARGET.NONE;
		public bool skill_SpecialFlags  = false;
	}

    public string player_name;
    public string detail;
	public string charaIcon;
	
	/// <summary>
	/// Stays null until skillInit runs, and AddSkillData and every getter index into it, so
	/// skillInit must be called first. Calling it again discards the skills added earlier.
	/// </summary>
	List<SkillData> skilldatas;

	public void skillInit(){

		skilldatas = new List<SkillData>();

	}

	/// <summary>
	/// Appends to the list, so a skill's index is its order of addition; the target defaults to
	/// NONE and special to false.
	/// </summary>
	public void AddSkillData(
		int percents,
		float max_delays ,
		int Power,
		int area,
		string name,
		string detail,
		Awakening_Skill awakening , SKILL_TARGET skill_Target = SKILL_TARGET.NONE , bool special= false){
		
		SkillData sample = new SkillData();
		sample.skill_percents = percents;
		sample.skill_max_delays = max_delays;
		sample.skillPower = Power;
		sample.skill_Area = area;
		sample.Name = name;
		sample.skill_details = detail;
		sample.skill_Awakening = awakening;
		sample.skill_Target = skill_Target;
		sample.skill_SpecialFlags = special;
		skilldatas.Add (sample);

		
	}
	
	/// <summary>
	/// All the getters below share this indexing; an index outside 0 to getSkillNum()-1 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public SkillData GetSkillData(int index){

		return skilldatas [index];
	}

	public string getSkillName(int index){

		return skilldatas [index].Name;
	}
	
	public string getSkillDetail(int index){
		
		return skilldatas [index].skill_details;	
	}

	public int getSkillPower(int index){
		
		return skilldatas [index].skillPower;	
	}

	public bool getSpecial(int index){

		return skilldatas [index].skill_SpecialFlags;
	}

	public SKILL_TARGET getSkillTarget(int index){
		
		return skilldatas [index].skill_Target ;	
	}
	
	/// <summary>
	/// Converts the stored int percent to float, so 1000 becomes 1000f.
	/// </summary>
	public float getSkillFixingPar(int index){
		
		float data = skilldatas [index].skill_percents;
		
		return data;
	}

	public float getSkillFixingDelay(int index){
		
		float data = skilldatas [index].skill_max_delays;
		
		return data;
	}

	public int getSkillNum(){

		return skilldatas.Count;
	}
	
	public Awakening_Skill GetAwakening(int index){

		return skilldatas [index].skill_Awakening;
	}
}

/// <summary>
/// Scene component that owns every character's skill table and exposes it through a static
/// instance.
/// </summary>
public class SkillStatusFixingManager : MonoBehaviour {

	/// <summary>
	/// The first seven members index SkillDatas in the order Awake adds the characters, and
	/// CHARA_MAX equals that count. CHARA_MAX is also LoadDropItemData's default when no skill kind
	/// is given. CHARA_RANDOM and NONE have no table entry.
	/// </summary>
	public enum CHARA_KIND{
		CHARA_BRAVER,
		CHARA_MAHOU,
		CHARA_SENSHI,
        CHARA_BUDOUKA,
        CHARA_SAMURAI,
		CHARA_HIME,
		CHARA_PICHAN,
		CHARA_MAX,
		CHARA_RANDOM,
		NONE = 100,
	}


	List<SkillFixingBase> SkillDatas;

	/// <summary>
	/// Set in Awake. getInstance returns null before that, and returns the instance from the most
	/// recent Awake if several exist.
	/// </summary>
	static SkillStatusFixingManager main;


	public const float MAX_PAR = 1000f;

	// Use this for initialization
	void Awake () {
		// Registers the instance first, then builds the seven tables in CHARA_KIND order. Each
		// character gets a profile and six skills, and the sixth skill has percent 0 and the
		// special flag set.
		main = this;

		SkillFixingBase sample = new SkillFixingBase ();


		SkillDatas = new List<SkillFixingBase> ();


		//初期化
		sample = new SkillFixingBase ();
		// Called before any AddSkillData for each new sample, because the skill list starts null.
		sample.skillInit ();
		sample.player_name = "ゆうしゃ";
		sample.charaIcon = "yusya";
		sample.detail = "「・・・・・・」\n剣と盾と雷魔法が得意な魔法戦士！\nほどよい効果範囲、ほどよい威力\nいろいろな覚醒スキルを持つ。";
		
		// Arguments in order: percent 1000, max delay 0, power 100, area 2, name, detail, then
		// Awakening_Skill with basePercent 10, addPercent 1, basePower 200, addPower 5 and kind
		// CRITICAL.
		sample.AddSkillData(1000 , 0.0f , 100 , 2, "スラッシュ" ,"てきをきる" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));

		sample.AddSkillData(1000 ,5.0f ,350 , 3, "Vスラッシュ" ,"V字にてきをきる",
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));


		sample.AddSkillData(1000 , 13.0f , 800 , 4, "チャージ"	, "とつげきして直線上のてきにダメージ" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 15 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));

		sample.AddSkillData(1000 , 20.0f , 1200 , 4, "シールドレイド"	, "盾でてきをタコなぐりしたあとたたきつける" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 20 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));


		sample.AddSkillData(1000 , 30.0f , 1750 , 5, "トライデン"	, "三角斬りの後に雷撃を浴びせる" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 250 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));

		// Each character's sixth skill passes percent 0 and special true instead of the defaults.
		sample.AddSkillData(0    , 7.0f , 2900 , 10, "ライデンブレイク"	, "雷をまとった剣で強烈なダメージ" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);

		// Add order decides the list index, which must match CHARA_KIND; this first entry is
		// CHARA_BRAVER, index 0.
		SkillDatas.Add (sample);


		sample = new SkillFixingBase ();
		sample.skillInit ();
		sample.player_name = "まほうつかい";
		sample.charaIcon = "mahou";
		sample.detail = "「氷と風の魔法が得意」\n遠距離広範囲殲滅が得意なまほうつかい\n攻撃力ダウンが得意。";
		
		sample.AddSkillData(1000 , 0.0f , 120 , 4, "ヒヤリ" , "つめたいまほう玉をほうしゅつ" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 3 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
		
		sample.AddSkillData(1000 , 6.0f , 360 , 4, "ヒヤリン" , "ヒヤリを３れんしゃ" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 4 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));

		sample.AddSkillData(1000 , 17.0f , 950 , 5, "ヒヤクラウド"	, "つめたいきりでてきをつつむ" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
		

		sample.AddSkillData(1000 , 20.0f , 1200 , 3, "ヒヤバーン"	, "敵を一か所に集めて爆散させる" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 5 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));


		sample.AddSkillData(1000 , 25.0f , 1900 , 4, "ヒヤフレア"	, "凍てつくこおりだまで押しつぶす" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));


		sample.AddSkillData(0    , 10.0f , 2300 , 10, "ヒヤザード"	, "しばらくのあいだ強烈なフブキをふかせる" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);
		

		SkillDatas.Add (sample);
		
		
		
		sample = new SkillFixingBase ();
		sample.skillInit ();
		sample.player_name = "せんし";
		sample.charaIcon = "senshi";
		sample.detail = "「あたいの斧でぶっとばすぜ！」\nただ思いっきりぶん殴るだけ！脳筋戦士！\n攻撃の威力は控えめだが攻撃範囲にかなり優れる\n防御ダウンが得意。";
		
		sample.AddSkillData(1000 , 0.0f , 100 , 4, "オノなぐり"	, "オノでぶんなぐる" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 10 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));

		sample.AddSkillData(1000 , 6.0f , 425 , 3, "オノナーゲ"	, "オノをぶんなげる" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 15 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));

		sample.AddSkillData(1000 , 14.0f , 750 , 10, "オノスマッシュ"	, "オノで力一杯なぐる" , 
		                    new SkillFixingBase.Awakening_Skill(20 , 2 , 20 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));



		sample.AddSkillData(1000 , 16.0f , 1200 , 3            , "Wオノラッシュ"	, "オノ二刀流でなぐりまくる" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 20 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
		
		sample.AddSkillData(1000 , 25.0f , 1800 , 2            , "Wオノナーゲ"	, "オノをなげまくってぶっつぶす" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));

		
		sample.AddSkillData(0    , 10.0f , 2300 , 10           , "オノメテオ"	, "オノで地面をぶったたいて岩をまきちらす" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);
		
		
		SkillDatas.Add (sample);

		sample = new SkillFixingBase ();
        sample.skillInit();
        sample.player_name = "ぶどうか";
		sample.charaIcon = "budou";
        sample.detail = "「俺より強いやつに会いに来た」\nすででの戦いが得意な武術家\n攻撃範囲は狭いものが多い\n敵の攻撃を妨害するスタンが得意。";

        sample.AddSkillData(1000, 0.0f, 130, 1, "正拳", "弱P中P",

							new SkillFixingBase.Awakening_Skill(10 , 1 , 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		sample.AddSkillData(1000, 3.0f, 290, 2, "蹴り", "↓弱K→強K",
							new SkillFixingBase.Awakening_Skill(10 , 2 , 5 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		sample.AddSkillData(1000 , 6.0f , 600 , 4, "背負い投げ"	, "→強P" , 
		                    new SkillFixingBase.Awakening_Skill(20 , 2 , 30 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		sample.AddSkillData(1000 , 15.0f , 1150 , 3, "烈波動手"	, "↓↘→↓↘→強P" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 20 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		
		sample.AddSkillData(1000 , 25.0f , 2230 , 2, "波動竜裂破"	, "↓↙←↓↙←強P" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 250 , 10 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(0    , 7.0f , 2000 , 15, "真空竜巻脚"	, "↓↙←↓↙←強K中K小K(ゲージMAX)" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);

        SkillDatas.Add(sample);
		//============================
        sample = new SkillFixingBase();
        sample.skillInit();
        sample.player_name = "さむらい";
		sample.charaIcon = "samurai";
        sample.detail = "「天下無双流を味わうでござる」\nチャンバラジャンキーのサムライソルジャー!\n最高の攻撃力、最低の攻撃範囲をもつ\n覚醒スキルはクリティカルのみ！";

        sample.AddSkillData(1000, 0.0f, 180, 1, "斬", "斬るでござる",
							new SkillFixingBase.Awakening_Skill(10 , 1 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(1000, 8.0f, 450, 2, "連牙", "3連続の突きでござる",
							new SkillFixingBase.Awakening_Skill(10 , 1 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(1000 , 11.0f , 850 , 2, "龍断"	, "斬り上げて断ち切るでござる" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 250 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(1000 , 18.0f , 1190 , 3, "地獄下し"	, "一刀両断でござる" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 250 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		
		sample.AddSkillData(1000 , 30.0f , 2515 , 3, "乱風"	, "二刀流秘剣でござる" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 300 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(0    , 15.0f , 3500 , 7, "天下無双剣"	, "天下無双流絶対奥義でござる！" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);
		
        SkillDatas.Add(sample);
		//============================		
		sample = new SkillFixingBase ();
		sample.skillInit ();
		sample.player_name = "ひめ";
		sample.charaIcon = "hime";
		sample.detail = "「高貴な戦いをお見せしましょう！」\n王家に伝わる魔法の槍を操る姫\n中距離からの槍攻撃が得意\nいろいろな覚醒スキルを持つ。";
		
		sample.AddSkillData(1000 , 0.0f , 120 , 1, "スローランス" ,"槍を投げますわ" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 4 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));

		sample.AddSkillData(1000 , 6.0f , 300 , 4, "スイングランス" ,"広範囲に槍を振りぬきますわ",
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 10 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		
		sample.AddSkillData(1000 , 13.0f , 840 , 1, "ガトリングランス"	, "無数の槍を投げますわ" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 4 , 2 , SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));


		sample.AddSkillData(1000 , 30.0f , 1300 , 5, "ローリングランス"	, "強烈な回転攻撃ですが目が回りますわ" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 25 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		
		sample.AddSkillData(1000 , 35.0f , 2560 , 2, "トルネードランス"	, "えぐるような回転槍攻撃ですわ！" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 25 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
		
		sample.AddSkillData(0    , 15.0f , 2400 , 7, "グングニル"	, "巨大な槍による高貴な一撃ですわ！" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);
		
		
		SkillDatas.Add (sample);
		//============================


		
		sample = new SkillFixingBase ();
		sample.skillInit ();
		sample.player_name = "ぴーちゃん";
		sample.charaIcon = "pichan";
		sample.detail = "「焼き鳥はうまいぜ！ひーはー！」\nブービー島からボランティアに来た焼き鳥屋のひよこ\n強力な広範囲攻撃が得意\nやや攻撃よりの覚醒スキルを持つ。";
		
		sample.AddSkillData(1000 , 0.0f , 165 , 5          , "火吹き"	, "火を噴くぜ！" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(1000 , 15.0f , 1200 , 3           , "ドラム缶"	, "ガソリンが詰まったドラム缶を投げるぜ！" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(1000 , 15.0f , 950 , 5            , "ぴーちゃんスカイ"	, "地面に火を吹いて空を飛ぶぜ！" , 
		                    new SkillFixingBase.Awakening_Skill(10 , 1 , 10 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
		
		
		sample.AddSkillData(1000 , 25.0f , 2200 , 5           , "オイルショック"	, "ガソリンをまくぜ！ひーはー！" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 200 , 5 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
		
		sample.AddSkillData(1000 , 20.0f , 1800 , 3           , "怒涛ラッシュ"	, "頭突きラッシュした後燃やすぜ！" , 
		                    new SkillFixingBase.Awakening_Skill(15 , 2 , 25 , 1 , SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
		
		sample.AddSkillData(0    , 20.0f , 5000 , 8           , "ぴーちゃんのバーニング"	, "唐辛子を食って強力な火炎放射！" , 
		                    new SkillFixingBase.Awakening_Skill(30 , 3 , 300 , 15 , SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL) , SkillFixingBase.SKILL_TARGET.NONE , true);
		
		
		// Seventh and last entry, index 6, CHARA_PICHAN, so the list now holds exactly CHARA_MAX
		// entries.
		SkillDatas.Add (sample);
		//============================
	}


	public static SkillStatusFixingManager getInstance(){

		return main;
	}
	
	/// <summary>
	/// Casts the enum to a list index; CHARA_MAX, CHARA_RANDOM and NONE fall outside the seven
	/// entries and throw ArgumentOutOfRangeException.
	/// </summary>
	public SkillFixingBase getSkillData(CHARA_KIND index)
	{
		return SkillDatas [(int)index];
	}
	
}
