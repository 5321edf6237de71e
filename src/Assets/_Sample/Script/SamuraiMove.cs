/*
 * Character behaviour keyed on status.skillBitNow's single-bit value. AttackSkill sets a different
 * approach distance for each move before the base attack runs, and goAction plays the matching
 * animation before the base action. The ground-slam move first triggers a charge with a sound, a
 * reddish aura and a charge timer.
 */
using UnityEngine;

public class SamuraiMove : CharaBase
{
	private const int NORMAL_SLASH = ( 1 << 0 );
	private const int NORMAL_THRUST = ( 1 << 1 );
	private const int NORMAL_RYUUDAN = ( 1 << 2 );
	private const int NORMAL_ZIGOKU_OROSHI = ( 1 << 3 );
	private const int NORMAL_ZYUSEN = ( 1 << 4 );
	private const int MUSOU = ( 1 << 5 );

	/// <summary>
	/// Enum positions are used by getSkillAnime: index 0 gives "slash" and index 6 gives "musou".
	/// The bit constant MUSOU is 1&lt;&lt;5, which is a different number from the musou position.
	/// </summary>
	enum AnimeSamuraiType : int
	{
		slash,
		thrust,
		ryuuDan,
		zigokuOroshi,
		wRash,
		geneiKen,
		musou,
		Num,
	}

    public SamuraiMove() {
	}

	/// <summary>
	/// スキルに対応したアニメ名を取得
	/// </summary>
	/// <returns>The skill anime.</returns>
	/// <param name="index">Index.</param>
	public override string getSkillAnime( int index )
	{
		// Index 5 resolves to "geneiKen", a member that goAction never plays.
		return ( ( AnimeSamuraiType )System.Enum.Parse( typeof( AnimeSamuraiType ), index.ToString() ) ).ToString();
	}


	/// <summary>
	/// 最初に呼ばれる
	/// </summary>
	public override void onStart()
	{
		base.onStart();
        //必要スキル定義取得
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_SAMURAI);
        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
	}

    /// <summary>
    ///  攻撃開始準備
    /// </summary>
	public override void AttackSkill()
	{
        //攻撃パターン分岐
		long flag = status.skillBitNow;

		// Approach distances range from 80 (ground slam) to 250 (musou), and every case then
		// fights the target. An unlisted value skips straight to the base call.
		switch (flag)
		{
            //斬る
			case NORMAL_SLASH:
				setTargetInfightDistance( 100 );
				Infighting();
				break;
            //突く
			case NORMAL_THRUST:
				setTargetInfightDistance( 120 );
				Infighting();
				break;
            //流断
			case NORMAL_RYUUDAN:
				setTargetInfightDistance( 130 );
				Infighting();
				break;
            //ジゴクオロシ
			case NORMAL_ZIGOKU_OROSHI:
				// The charge starts before the approach, with 1f passed to SetChargeTimer.
				ChargeAura(1f);
				setTargetInfightDistance( 80 );
				Infighting();
				break;
            //絶途心拳
			case NORMAL_ZYUSEN:
				setTargetInfightDistance( 100 );
				Infighting();
				break;
            //奥義
			case MUSOU:
				setTargetInfightDistance( 250 );
				Infighting();
				break;
		}
		base.AttackSkill();
	}

    /// <summary>
    /// 決まった状態にいるアニメーション
    /// </summary>
	public override void goAction()
	{
        
        //攻撃パターン分岐
		long flag = status.skillBitNow;

		switch ( flag )
		{
            //斬る
			case NORMAL_SLASH:
				setAnime( AnimeSamuraiType.slash );
				break;
            //突く
			case NORMAL_THRUST:
				setAnime( AnimeSamuraiType.thrust );
				break;
            //流断
			case NORMAL_RYUUDAN:
				setAnime( AnimeSamuraiType.ryuuDan );
				break;
            //ジゴクオロシ
			case NORMAL_ZIGOKU_OROSHI:
				setAnime( AnimeSamuraiType.zigokuOroshi );
			break;
            //絶途心拳
			case NORMAL_ZYUSEN:
				setAnime( AnimeSamuraiType.wRash );
				break;
            //奥義
			case MUSOU:
				setAnime( AnimeSamuraiType.musou );
				break;
		}
		base.goAction();
	}


    /// <summary>
    /// 攻撃溜め時に呼ばれるオーラ等の処理
    /// </summary>
    private void ChargeAura(float timer)
    {
        // The sound, the aura colour (1, 0.5, 0.5) and the timer value are shared by every charge
        // this class starts.
        SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1f, 0.8f);
        AuraCreate(new Color(1f, 0.5f, 0.5f));
        SetChargeTimer(timer);        
    }
}
