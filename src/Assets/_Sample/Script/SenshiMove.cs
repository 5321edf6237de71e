/*
 * Character behaviour keyed on status.skillBitNow's single-bit value. AttackSkill picks an
 * approach distance for the three melee moves, or a move to the fixed point x = -245 for MALUTI
 * and STONE. goAction picks the animation. For SMASH and RASH it first plays a charge pose with a
 * sound, an aura and a timer, and EndCharge later swaps in the actual strike animation, so those
 * two moves animate in two stages.
 */
using UnityEngine;

public class SenshiMove : CharaBase
{
	private const int NORMAL_SLASH = ( 1 << 0 );
	private const int TOMAHAWK = ( 1 << 1 );
	private const int SMASH = ( 1 << 2 ); //叩きつけ
	private const int RASH = ( 1 << 3 );
	private const int MALUTI = ( 1 << 4 );
	private const int STONE = ( 1 << 5 );

	/// <summary>
	/// The enum order does not follow the bit order: getSkillAnime(4) returns "stone" and
	/// getSkillAnime(7) returns "Skill4".
	/// </summary>
	enum AnimeSenshiType : int
	{
		slash,
		tomahawk,
		smash,
		rash,
		stone,
		powerSave,
		powerSaveW,
		Skill4,
		Num,
	}

    public SenshiMove() {
	}

	/// <summary>
	/// スキルに対応したアニメ名を取得
	/// </summary>
	/// <returns>The skill anime.</returns>
	/// <param name="index">Index.</param>
	public override string getSkillAnime( int index )
	{
		return ( ( AnimeSenshiType )System.Enum.Parse( typeof( AnimeSenshiType ), index.ToString() ) ).ToString();
	}



	/// <summary>
	/// 最初に呼ばれる
	/// </summary>
	public override void onStart()
	{
		base.onStart();
        //必要スキル定義取得
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_SENSHI);

		status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
	}

    /// <summary>
    ///  攻撃開始準備
    /// </summary>
	public override void AttackSkill()
	{
		long flag = status.skillBitNow;

		switch ( flag )
		{
            //通常攻撃
			case NORMAL_SLASH:
				setTargetInfightDistance( 120 );
				Infighting();
				break;
            //斧を投げる
			case TOMAHAWK:
				setTargetInfightDistance( 220 );
				Infighting();
				break;
            //溜め攻撃叩きつけ
			case SMASH:
				setTargetInfightDistance( 200 );
				Infighting();
				break;
            //溜め攻撃斧回転
			case RASH:
				setTargetInfightDistance( 150 );
				Infighting();
				break;
            //特殊攻撃
			case MALUTI:
			case STONE:
				// Both MALUTI and STONE move to x = -245 instead of closing on the target.
				setTargetMovePoint( new Vector3( -245f, 0f, 0f ) );
				startMoveTargetPoint();
				break;
		}
		base.AttackSkill();
	}

    /// <summary>
    /// 決まった状態にいるアニメーション
    /// </summary>
	public override void goAction()
	{
		long flag = status.skillBitNow;

		switch ( flag )
		{
            //通常攻撃
			case NORMAL_SLASH:
				setAnime( AnimeSenshiType.slash );
				break;
            //斧を投げる
			case TOMAHAWK:
				setAnime( AnimeSenshiType.tomahawk );
				break;
            //チャージ段階1
			case SMASH:
				// SMASH uses a 0.5f charge timer with a (1, 0.5, 0.5) aura, and RASH uses 1f with
				// the deeper (1, 0.3, 0.3) aura.
				setAnime( AnimeSenshiType.powerSave );
				SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1f, 0.8f);
				AuraCreate(new Color(1f, 0.5f, 0.5f));
				SetChargeTimer(0.5f);
				break;
            //チャージ段階2
			case RASH:
				setAnime( AnimeSenshiType.powerSaveW );
				SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1f, 0.8f);
				AuraCreate(new Color(1f, 0.3f, 0.3f));
				SetChargeTimer(1f);
				break;
            //マルチチャージ？
			case MALUTI:
				setAnime( AnimeSenshiType.Skill4 );
				break;
            //特殊スキル
			case STONE:
				setAnime( AnimeSenshiType.stone );
				break;
		}
		base.goAction();
	}

    /// <summary>
    /// チャージ完了時に呼ばれるアニメーション
    /// </summary>
	protected override void EndCharge()
	{
		// The base handling runs first. Only SMASH and RASH, the moves that began a charge in
		// goAction, get a new animation here; any other value keeps its current one.
		base.EndCharge();
		long flag = status.skillBitNow;
		switch ( flag )
		{
            //叩きつけ
			case SMASH:
				setAnime( AnimeSenshiType.smash );
				break;
            //斧回転
			case RASH:
				setAnime( AnimeSenshiType.rash );
				break;
		}
	}


}
