/*
 * Times the effects and hit areas of a character's skill animation from the Master/skill_effect
 * CSV, which is loaded once into a static list shared by all instances. CharaBase.setAnime calls
 * SetAnime, which takes the rows for this character kind and animation and restarts the clock. In
 * ACTION, UpdateEffect is called every frame: it fires each row whose time has passed, and reports
 * the end once the clock reaches the last row's time plus ACTION_END_TIME.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// キャラクター行動パーツ
/// スキルのアニメに合わせてエフェクトと当たり判定を出す (Master/skill_effect)
/// 1行 = キャラ, アニメ, 時間, エフェクト (- = なし), 位置 (CHARA/TARGET), x, y, パターン, 当たり判定の幅, 高さ, 数, 威力の割合, 倒し方
/// </summary>
public class CharaBase_SkillEffect
{
	class EffectData
	{
		public SkillStatusFixingManager.CHARA_KIND chara;
		public string anime;
		public float time;
		public string effect;
		public bool isTargetPoint;
		public Vector3 offset;
		public int pattern;
		public Vector2 hitSize;
		public int hitNum;
		public float powerRate;
		public EnemyStatus.DEAD_TYPE deadType;
	}

	//最後のエフェクトからアニメが終わるまで
	const float ACTION_END_TIME = 0.5f;
	//当たり判定の残る時間
	const float HIT_TIME = 0.2f;
	//ターゲットがいないときの前方
	const float FRONT_DISTANCE = 200f;

	/// <summary>
	/// Filled by the first constructor call and shared by every instance.
	/// </summary>
	static List<EffectData> master;

	CharaBase _charaBase;
	List<EffectData> _nowList = new List<EffectData>();
	float _timer;
	float _endTime;

	public CharaBase_SkillEffect(CharaBase chara)
	{
		_charaBase = chara;
		if (master == null)
		{
			Load();
		}
	}

	static void Load()
	{
		master = new List<EffectData>();
		TextAsset text = Resources.Load("Master/skill_effect") as TextAsset;
		System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
		foreach (ArrayList cells in Library.ConvertCSV(text.ToString()))
		{
			// Any row whose first cell is not a CHARA_KIND name is skipped, not only the header.
			if (!System.Enum.IsDefined(typeof(SkillStatusFixingManager.CHARA_KIND), (string)cells[0]))
			{
				continue;	//見出し
			}
			EffectData data = new EffectData();
			data.chara = (SkillStatusFixingManager.CHARA_KIND)System.Enum.Parse(typeof(SkillStatusFixingManager.CHARA_KIND), (string)cells[0]);
			data.anime = (string)cells[1];
			// Invariant culture makes "0.5" parse the same under any system locale.
			data.time = float.Parse((string)cells[2], inv);
			data.effect = (string)cells[3];
			data.isTargetPoint = (string)cells[4] == "TARGET";
			data.offset = new Vector3(float.Parse((string)cells[5], inv), float.Parse((string)cells[6], inv), 0f);
			data.pattern = int.Parse((string)cells[7]);
			data.hitSize = new Vector2(float.Parse((string)cells[8], inv), float.Parse((string)cells[9], inv));
			data.hitNum = int.Parse((string)cells[10]);
			data.powerRate = float.Parse((string)cells[11], inv);
			data.deadType = (EnemyStatus.DEAD_TYPE)System.Enum.Parse(typeof(EnemyStatus.DEAD_TYPE), (string)cells[12]);
			master.Add(data);
		}
	}

	/// <summary>
	/// アニメが変わった。そのアニメのエフェクトを最初から
	/// </summary>
	public void SetAnime(string anime)
	{
		// FindAll returns a new list, so removing fired rows never touches the master.
		_nowList = master.FindAll(x => x.chara == _charaBase.charakind && x.anime == anime);
		_timer = 0f;
		// Example: rows at 0.2 and 0.8 give an end time of 1.3 s, and an animation with no rows
		// ends after 0.5 s.
		_endTime = ACTION_END_TIME;
		foreach (EffectData data in _nowList)
		{
			if (data.time + ACTION_END_TIME > _endTime)
			{
				_endTime = data.time + ACTION_END_TIME;
			}
		}
	}

	/// <summary>
	/// 時間が来たエフェクトを出す。アニメが終わったら true
	/// </summary>
	public bool UpdateEffect(int power, AddHitDataBase awakening)
	{
		_timer += Time.deltaTime;
		// Loops over a FindAll copy so that rows can be removed inside the loop. Each row fires
		// once, and several rows can fire in the same frame.
		foreach (EffectData data in _nowList.FindAll(x => x.time <= _timer))
		{
			_nowList.Remove(data);
			Create(data, power, awakening);
		}
		return _timer >= _endTime;
	}

	void Create(EffectData data, int power, AddHitDataBase awakening)
	{
		Vector3 point = _charaBase.GetAnimePointBase();
		if (data.isTargetPoint)
		{
			EnemyMove target = _charaBase.GetAttackEnemy();
			if (target != null)
			{
				point = target.transform.position;
			}
			else
			{
				// With no target, TARGET rows are placed FRONT_DISTANCE to the right of the
				// character.
				point.x += FRONT_DISTANCE;
			}
		}
		point += data.offset;

		// "-" means no visual effect, but the row can still make a hit area.
		if (data.effect != "-")
		{
			EffectMain effect = EffectManager.main.EffectCreate(data.effect);
			if (effect != null)
			{
				effect.SetCharaData(_charaBase, power, awakening);
				effect.transform.localPosition = point;
				effect.SetEffectPattern(data.pattern);
			}
		}
		if (data.hitNum > 0)
		{
			// Hit damage is the skill power times the row's rate, truncated; e.g. 230 × 0.5 gives
			// 115. The hit lasts HIT_TIME.
			HitMain hit = HitManager.GetInstance().hitAdd(_charaBase, point, (int)(power * data.powerRate), data.hitSize, true, data.deadType,
				Vector3.zero, Vector3.zero, data.hitNum, HIT_TIME);
			hit.AwakeningHitDataBase = awakening;
		}
	}
}
