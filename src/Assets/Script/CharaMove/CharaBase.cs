/*
 * Runs one battle character as a per-frame state machine on status.act_Status, driven by Update.
 * BattleStart places it at START_POINT_X and dashes it to its base point. In NORMAL, with the
 * attack flag set, NormalMove waits out the skill interval, refreshes the target, and either walks
 * home or calls StartSkill. StartSkill picks a reserved or random skill, fixes its power and
 * awakening data, and leaves the state at SKILL_WAIT. From there Infighting, startMoveTargetPoint
 * and goAction lead through DASH_TARGET or TARGET_POINT, then KAMAE while a charge timer runs,
 * then ACTION until CharaBase_SkillEffect reports that the animation's effects are done.
 * firstSetting must run first, because Update does nothing until status and the skill-effect part
 * exist.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// キャラクター (7人の基底)
/// バトル: スタート地点へ走り、ターゲットの敵にスキルを使い続ける
/// スキルは予約 (奥義) → 覚えているスキルの確率とディレイで選び、AttackSkill → goAction → setAnime
/// </summary>
//===============================================================
public class CharaBase : MonoBehaviour
{
	/// <summary>
	/// Skill table for this character: SelectSkill, StartSkill, AttackSkill and CreateAwakening
	/// read from it the skill count, rates, delays, names, awakening data and special flags.
	/// </summary>
	public SkillFixingBase skillFixingStatus;
	public CharaStatus status;
	public int SpecialSkillIndex;
	/// <summary>
	/// Copied into status.charaIndex by BattleStart.
	/// </summary>
	public int charaIndex;
	/// <summary>
	/// Selects this character's save rows (skill level, shown damage, awakening), its item power
	/// bonus and its rows in the skill_effect master.
	/// </summary>
	public SkillStatusFixingManager.CHARA_KIND charakind;

	//走る速さ・歩く速さ
	const float DASH_SPEED = 500f;
	/// <summary>
	/// Speed used by NormalMove to walk back home when there is no target. Speeds are in units per
	/// second, since MoveToPoint multiplies them by Time.deltaTime.
	/// </summary>
	const float WALK_SPEED = 250f;
	//スキルとスキルの間
	const float SKILL_INTERVAL = 0.3f;
	//バトル開始時に走ってくる位置
	const float START_POINT_X = -500f;

	//街の歩き
	CharaBase_ActionTownRoute _mapMove;

	//表示中か
	bool _display = true;

	//バトルの立ち位置
	GameObject _basePoint;

	CharaBase_Damage _damage;
	CharaBase_TargetMove _targetMove;
	CharaBase_SkillEffect _skillEffect;
	SmoothMoves.BoneAnimation _boneAnimation;
	RenderCameraManager _renderCamera;

	/// <summary>
	/// Only setAttackFlag sets this. BattleStart, SetStatus (any state but DEAD), goWait and
	/// setDead clear it, and NORMAL only starts skills while it is true.
	/// </summary>
	bool _attackFlag;
	/// <summary>
	/// Index of the current skill; 0 is the normal attack, which shows no skill name.
	/// </summary>
	int _skillIndex;
	/// <summary>
	/// Power and awakening data are computed once in StartSkill and passed to every UpdateEffect
	/// call, so they stay fixed for the whole skill.
	/// </summary>
	int _skillPower;
	AddHitDataBase _awakening;
	/// <summary>
	/// Seconds left in KAMAE. StartSkill zeroes it, so SetChargeTimer only takes effect when called
	/// after StartSkill and before goAction.
	/// </summary>
	float _chargeTimer;
	/// <summary>
	/// Pause before NormalMove picks the next skill; EndAction sets it to SKILL_INTERVAL.
	/// </summary>
	float _skillWaitTimer;
	Vector3 _targetMovePoint;
	/// <summary>
	/// Charge effects are tracked so that EndChargeEffect can reset them when the charge ends or is
	/// cut short.
	/// </summary>
	EffectMain _auraEffect;
	EffectMain _magicScaleEffect;

	//サブクラスはこの後 skillFixingStatus とターゲットの種類を決める
	public virtual void onStart()
	{
		// Update has no case for FIRST, so the character stays idle until BattleStart or SetStatus
		// changes the state.
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.FIRST;
	}

	//チャージが終わった
	protected virtual void EndCharge()
	{
		// Only KAMAE moves on to ACTION; when called in any other state, it just clears the charge
		// and its effects.
		_chargeTimer = 0f;
		EndChargeEffect();
		if (status.act_Status == CharaStatus.CHARA_ACT_STATUS.KAMAE)
		{
			status.act_Status = CharaStatus.CHARA_ACT_STATUS.ACTION;
		}
	}

	//スキルのアニメが決まった (サブクラスが setAnime した後)。チャージがあれば構える
	public virtual void goAction()
	{
		// A character that is hit, dead or in TURN ignores a late call here, so its damage, death
		// or victory state is not overwritten.
		if (status.act_Status == CharaStatus.CHARA_ACT_STATUS.DAMAGE || status.act_Status == CharaStatus.CHARA_ACT_STATUS.DEAD
			|| status.act_Status == CharaStatus.CHARA_ACT_STATUS.TURN)
		{
			return;
		}
		// Example: after SetChargeTimer(1.5f) this gives KAMAE, Update counts down 1.5 s, and
		// EndCharge then switches to ACTION.
		status.act_Status = _chargeTimer > 0f ? CharaStatus.CHARA_ACT_STATUS.KAMAE : CharaStatus.CHARA_ACT_STATUS.ACTION;
	}

	public virtual string getSkillAnime(int index)
	{
		// The default animation name is the index as text, e.g. 3 gives "3".
		return index.ToString();
	}

	//スキルが決まった (サブクラスが移動を始めた後)。通常攻撃以外はスキル名を出す
	public virtual void AttackSkill()
	{
		// The normal attack (index 0) shows no skill name. If the effect cannot be created as a
		// SkillSerihu, the name is skipped.
		if (_skillIndex == 0)
		{
			return;
		}
		SkillSerihu serihu = EffectManager.main.EffectCreate("SkillSerihu") as SkillSerihu;
		if (serihu != null)
		{
			serihu.SettingSerihu(this, skillFixingStatus.getSkillName(_skillIndex));
		}
	}

	public animeBase getCharaAnime()
	{
		// Looks the component up again on every call.
		return GetComponent<animeBase>();
	}

	public CharaBase_ActionTownRoute getMapMove()
	{
		// The town-walk helper is created on first use and then reused.
		if (_mapMove == null)
		{
			_mapMove = new CharaBase_ActionTownRoute(this);
		}
		return _mapMove;
	}

	//溜めのオーラ
	public void AuraCreate(Color col)
	{
		// col becomes the effect's damageColor; EndChargeEffect resets the aura when the charge
		// ends, damage hits or the character stops.
		_auraEffect = CreateCharaEffect("Aura");
		_auraEffect.damageColor = col;
	}

	/// <summary>
	/// バトル開始: 左から自分の位置へ走ってくる
	/// </summary>
	public void BattleStart()
	{
		// Every battle starts from a clean state: no attack flag, charge, skill pause or charge
		// effects, normal scale and colour.
		status.charaIndex = charaIndex;
		_attackFlag = false;
		_chargeTimer = 0f;
		_skillWaitTimer = 0f;
		EndChargeEffect();
		// Stops any running iTween on this object so it does not keep moving the character while
		// MoveToPoint runs it in.
		iTween.Stop(gameObject);
		transform.localScale = new Vector3(1f, 1f, 1f);
		// SetBasePoint must have been called first. The run-in starts at START_POINT_X, level with
		// the base point, and keeps the current z.
		transform.position = new Vector3(START_POINT_X, _basePoint.transform.position.y, transform.position.z);
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT;
		getCharaAnime().setColor(1f, 1f, 1f, 1f);
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.dash, false, false, false);
	}

	//魔法陣
	public void CreateMagicSacle()
	{
		_magicScaleEffect = CreateCharaEffect("MagicSacle");
	}

	//姿を出す・消す
	public void DisplayCharacter(bool flag)
	{
		_display = flag;
		// Only the child "Bone Animation" is hidden; this component keeps updating.
		transform.Find("Bone Animation").gameObject.SetActive(flag);
	}

	public Vector3 GetAnimePointBase()
	{
		return transform.position;
	}

	public bool GetDisplay()
	{
		return _display;
	}

	/// <summary>
	/// ターゲットの敵へ殴りこむ (setTargetInfightDistance の距離まで)
	/// </summary>
	public void Infighting()
	{
		// Keeps the current enemy if there is one, otherwise takes PlayerManager's target. In
		// DASH_TARGET, Update then follows _targetMove's result each frame.
		EnemyMove target = _targetMove.NowAttackEnemy;
		if (target == null)
		{
			target = PlayerManager.GetInstance().getEnemyTarget();
		}
		_targetMove.SetNowTargetEnemy(target);
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.DASH_TARGET;
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.dash, false, false, false);
	}

	//街の道の点に立たせて歩けるようにする
	public void MapSetting(RouteObj route)
	{
		// Uses the route point's local position as the character's local position.
		transform.localPosition = route.transform.localPosition;
		DisplayCharacter(true);
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.walk, false, false, false);
		getMapMove().OnMapMove();
	}

	public void SetBasePoint(GameObject point)
	{
		_basePoint = point;
	}

	public void SetChargeTimer(float time)
	{
		_chargeTimer = time;
	}

	public void SetRenderCamera(RenderCameraManager cam)
	{
		_renderCamera = cam;
	}

	//勝利 (TURN) や町に戻るとき (NORMAL): 攻撃をやめて色を戻す
	public void SetStatus(CharaStatus.CHARA_ACT_STATUS st)
	{
		// For DEAD only the state changes. Every other state also stops attacking, clears the
		// charge and its effects, stops tweens and restores full colour.
		if (st != CharaStatus.CHARA_ACT_STATUS.DEAD)
		{
			_attackFlag = false;
			_chargeTimer = 0f;
			EndChargeEffect();
			iTween.Stop(gameObject);
			getCharaAnime().setColor(1f, 1f, 1f, 1f);
		}
		status.act_Status = st;
	}

	//生成したときの準備: ステータスとバトルの部品
	public void firstSetting()
	{
		// status and the parts are built before onStart, so that subclass setup can use them.
		// Update waits until status and _skillEffect are set.
		status = new CharaStatus(this);
		_boneAnimation = transform.Find("Bone Animation").GetComponent<SmoothMoves.BoneAnimation>();
		_damage = new CharaBase_Damage(this);
		_targetMove = new CharaBase_TargetMove(this);
		_skillEffect = new CharaBase_SkillEffect(this);
		onStart();
	}

	public int getSkillLevel(int index)
	{
		// A level of 0 or below means the skill is not learned, and SelectSkill skips it.
		return SaveLoad.get_skill_Level((int)charakind, index);
	}

	//攻撃をやめて待つ
	public void goWait()
	{
		_attackFlag = false;
		_chargeTimer = 0f;
		EndChargeEffect();
		// A dead character stays DEAD, but the wait animation is played either way.
		if (status.act_Status != CharaStatus.CHARA_ACT_STATUS.DEAD)
		{
			status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
		}
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.wait, false, false, false);
	}

	/// <summary>
	/// アニメを流す (名前があればその名前で)。アニメのエフェクトが最初から始まる
	/// </summary>
	public void setAnime(object anime, string name = "", bool loop = false)
	{
		// A non-empty name overrides anime.ToString(): setAnime(2) plays "2", while setAnime(2,
		// "attack") plays "attack". _skillEffect.SetAnime then loads that animation's rows and
		// restarts its clock, so ACTION timing counts from this call.
		string animeName = string.IsNullOrEmpty(name) ? anime.ToString() : name;
		_boneAnimation.Play(animeName);
		_skillEffect.SetAnime(animeName);
	}

	public void setAttackFlag()
	{
		_attackFlag = true;
	}

	public void setDead()
	{
		_attackFlag = false;
		_chargeTimer = 0f;
		EndChargeEffect();
		iTween.Stop(gameObject);
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.DEAD;
		// Dead characters are drawn at half brightness until SetStatus or BattleStart restores the
		// colour.
		getCharaAnime().setColor(0.5f, 0.5f, 0.5f, 1f);
	}

	public void setTargetInfightDistance(int distance)
	{
		_targetMove.TargetInfightDistance = distance;
	}

	public void setTargetMovePoint(Vector3 point)
	{
		_targetMovePoint = point;
	}

	public void startMoveTargetPoint()
	{
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.TARGET_POINT;
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.dash, false, false, false);
	}

	/// <summary>
	/// 今のターゲットの敵
	/// </summary>
	public EnemyMove GetAttackEnemy()
	{
		// Returns null before firstSetting has created the target part.
		return _targetMove != null ? _targetMove.NowAttackEnemy : null;
	}

	/// <summary>
	/// ターゲットの敵を変える (タッチされた敵)
	/// </summary>
	public void SetAttackEnemy(EnemyMove enemy)
	{
		_targetMove.SetNowTargetEnemy(enemy);
	}

	/// <summary>
	/// 敵の攻撃を受けた: HP (タイマー) が減り、少し後ろへ下がる
	/// </summary>
	public void DamageHit(float damage)
	{
		// Hits on a dead character are ignored. Any other hit cancels the charge, and DAMAGE hands
		// each frame to _damage.DamageMove.
		if (status.act_Status == CharaStatus.CHARA_ACT_STATUS.DEAD)
		{
			return;
		}
		_damage.Damage(damage);
		_chargeTimer = 0f;
		EndChargeEffect();
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.DAMAGE;
	}

	void Update()
	{
		// Does nothing until firstSetting has run.
		if (status == null || _skillEffect == null)
		{
			return;
		}
		GameManager.GAME_SCENE scene = GameManager.getInstance().getScene();
		if (scene == GameManager.GAME_SCENE.STAGE_SELECT || scene == GameManager.GAME_SCENE.OPENING)
		{
			return;
		}
		bool isBattle = scene == GameManager.GAME_SCENE.BATTLE_SCENE || scene == GameManager.GAME_SCENE.BOSS_SCENE;
		// Status timers only advance in battle scenes, and only once the battle timer has started.
		if (isBattle && GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer())
		{
			status.TimeToStatusChange();
			status.notAddSpecialRelease();
		}

		switch (status.act_Status)
		{
		case CharaStatus.CHARA_ACT_STATUS.MOVE_START_POINT:
			// The run-in from BattleStart ends in NORMAL with the wait animation.
			if (MoveToPoint(_basePoint.transform.position, DASH_SPEED))
			{
				status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
				getCharaAnime().ChangeAnimeation(animeBase.AnimeType.wait, false, false, false);
			}
			break;
		case CharaStatus.CHARA_ACT_STATUS.NORMAL:
			if (isBattle && _attackFlag)
			{
				NormalMove();
			}
			break;
		case CharaStatus.CHARA_ACT_STATUS.DASH_TARGET:
			// Any other result keeps dashing. TARGET_EMD starts the action, and TARGET_NON ends
			// the skill as if it had played.
			switch (_targetMove.TargetMove_ReturnResult())
			{
			case CharaBase_TargetMove.TARGET_MOVE_RESULT.TARGET_EMD:
				goAction();
				break;
			case CharaBase_TargetMove.TARGET_MOVE_RESULT.TARGET_NON:
				EndAction();
				break;
			}
			break;
		case CharaStatus.CHARA_ACT_STATUS.TARGET_POINT:
			if (MoveToPoint(_targetMovePoint, DASH_SPEED))
			{
				goAction();
			}
			break;
		case CharaStatus.CHARA_ACT_STATUS.KAMAE:
			_chargeTimer -= Time.deltaTime;
			if (_chargeTimer <= 0f)
			{
				EndCharge();
			}
			break;
		case CharaStatus.CHARA_ACT_STATUS.ACTION:
			// ACTION lasts until the skill effect reports that the animation is over; there is no
			// timer of its own.
			if (_skillEffect.UpdateEffect(_skillPower, _awakening))
			{
				EndAction();
			}
			break;
		case CharaStatus.CHARA_ACT_STATUS.DAMAGE:
			_damage.DamageMove();
			break;
		}
	}

	//待機中: 次のスキルへ。敵がいなければ自分の位置へ戻る
	void NormalMove()
	{
		// Example: EndAction sets 0.3 s, which at 60 fps is about 18 frames before the next target
		// update.
		if (_skillWaitTimer > 0f)
		{
			_skillWaitTimer -= Time.deltaTime;
			return;
		}
		_targetMove.TargetUpdate();
		if (_targetMove.NowAttackEnemy == null)
		{
			// With no enemy, the character walks home every frame; once there, MoveToPoint just
			// keeps it in place.
			MoveToPoint(_basePoint.transform.position, WALK_SPEED);
			return;
		}
		StartSkill();
	}

	/// <summary>
	/// スキルを選んで始める。予約 (奥義) があればそれ
	/// </summary>
	void StartSkill()
	{
		// A reserved skill (a negative value means none) takes priority over the random choice.
		int index = status.NextSkillResercationToRemove();
		if (index < 0)
		{
			index = SelectSkill();
		}
		_skillIndex = index;
		_skillPower = GetSkillPower(index);
		_awakening = CreateAwakening(index);
		_chargeTimer = 0f;
		// skillBit keeps the previous skill's bit, and skillBitNow gets the new one; e.g. index 3
		// gives 8.
		status.skillBit = status.skillBitNow;
		status.skillBitNow = 1 << index;
		// Sets the skill's delay, which SkillSelectOk checks on later selections.
		status.setSkillDelay(skillFixingStatus.getSkillFixingDelay(index), index);
		// Update has no case for SKILL_WAIT, so the character stays here until a later call such
		// as Infighting, startMoveTargetPoint or goAction changes the state.
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.SKILL_WAIT;
		AttackSkill();
	}

	/// <summary>
	/// 覚えていてディレイの明けたスキルを、番号の大きい (強い) ほうから確率 (MAX_PAR 分の) で選ぶ。どれも出なければ 0 (通常攻撃)
	/// </summary>
	public int SelectSkill()
	{
		// Rolls from the highest index down to 1, and index 0 is never rolled, so a lower skill
		// only gets its roll when every higher one has failed. Example: two usable skills, each
		// with a rate of a quarter of MAX_PAR, give chances of 1/4 and 3/16, leaving 9/16 for the
		// normal attack.
		for (int i = skillFixingStatus.getSkillNum() - 1; i >= 1; i--)
		{
			if (getSkillLevel(i) <= 0 || !status.SkillSelectOk(i))
			{
				continue;
			}
			if (Random.Range(0f, SkillStatusFixingManager.MAX_PAR) < skillFixingStatus.getSkillFixingPar(i))
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// スキルの威力 = 画面に出る威力 × (1 + どうぐの攻撃力%)
	/// </summary>
	public int GetSkillPower(int index)
	{
		// Example: a shown damage of 200 with a 15% bonus gives 230. Truncation means 99 with 10%
		// gives 108, not 108.9.
		int damage = SaveLoad.GetSkillUIDamage(index, charakind);
		float addPower = GameManager.getInstance().specialItemDataBase.GetAddPower((int)charakind);
		return (int)(damage * (1f + addPower / 100f));
	}

	/// <summary>
	/// 覚醒したスキルは覚醒Lv の確率と強さで覚醒スキルが出る
	/// </summary>
	public AddHitDataBase CreateAwakening(int index)
	{
		// Returns null for a skill that is not awakened. Awakening level n reads entry n-1 of the
		// skill's power and percent tables.
		int awakening = SaveLoad.GetSkillAwakening((int)charakind, index);
		if (awakening <= 0)
		{
			return null;
		}
		SkillFixingBase.Awakening_Skill skill = skillFixingStatus.GetAwakening(index);
		AddHitDataBase data = new AddHitDataBase();
		data.SetAwakeningData(skill.kind, skill.GetPower(awakening - 1), skill.GetPercent(awakening - 1));
		if (skillFixingStatus.getSpecial(index))
		{
			data.SetIsSpecial();
		}
		return data;
	}

	void EndAction()
	{
		// Back to NORMAL with a SKILL_INTERVAL pause before NormalMove chooses the next skill.
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.NORMAL;
		_skillWaitTimer = SKILL_INTERVAL;
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.wait, false, false, false);
	}

	//point へ進む。着いたら true
	bool MoveToPoint(Vector3 point, float speed)
	{
		// Distance counts only x and y, and z is kept. When the target is within one frame's step
		// the character snaps onto it instead of overshooting; e.g. at 500 and deltaTime 0.02 the
		// step is 10, so a point 7 away is reached this frame.
		Vector3 pos = transform.position;
		float step = speed * Time.deltaTime;
		if (Vector2.Distance(pos, point) <= step)
		{
			transform.position = new Vector3(point.x, point.y, pos.z);
			return true;
		}
		Vector3 dir = Lib_MoveBase.GetTarget2DPoint(pos, point);
		transform.position = new Vector3(pos.x + dir.x * step, pos.y + dir.y * step, pos.z);
		return false;
	}

	EffectMain CreateCharaEffect(string effectName)
	{
		EffectMain effect = EffectManager.main.EffectCreate(effectName);
		// Charge effects carry no power and no awakening data, and appear at the character's
		// position.
		effect.SetCharaData(this, 0, null);
		effect.transform.localPosition = GetAnimePointBase();
		return effect;
	}

	void EndChargeEffect()
	{
		// An effect whose chara data now points to another character is left alone; either way,
		// both references are dropped.
		if (_auraEffect != null && _auraEffect.getcharadata() == this)
		{
			_auraEffect.InitEffect();
		}
		if (_magicScaleEffect != null && _magicScaleEffect.getcharadata() == this)
		{
			_magicScaleEffect.InitEffect();
		}
		_auraEffect = null;
		_magicScaleEffect = null;
	}
}
