/*
 * Character behaviour keyed on status.skillBitNow, which holds one of six single-bit values.
 * AttackSkill chooses how the character closes in before the base attack logic runs, goAction
 * chooses the matching animation before the base action runs, and getSkillAnime turns a skill
 * index into an animation name.
 */
using UnityEngine;

public class PichanMove : CharaBase {

	/// <summary>
	/// Values 1, 2, 4, 8, 16 and 32. The switches compare the exact value, so a value with several
	/// bits set matches no case and only the base method runs.
	/// </summary>
	private const int NORMAL = ( 1 << 0 );
	private const int SKILL_1 = ( 1 << 1 );
	private const int SKILL_2 = ( 1 << 2 );
	private const int SKILL_3 = ( 1 << 3 );
	private const int SKILL_4 = ( 1 << 4 );
	private const int SPECIAL = ( 1 << 5 );

	public enum AnimeBudouType : int
	{
		Attack,
		Skill1,
		Skill2,
		Skill3,
		Skill4,
		Special,
		Num,
	}

	int[] pars;


	public PichanMove()
	{

	}

	/// <summary>
	/// スキルに対応したアニメ名を取得
	/// </summary>
	/// <returns>The skill anime.</returns>
	/// <param name="index">Index.</param>
	public override string getSkillAnime( int index )
	{
		// Parsing the numeric string gives the enum member at that position, so index 3 gives
		// "Skill3" and index 6 gives "Num". An index outside the enum gives back its own digits as
		// the name.
		return ( ( AnimeBudouType )System.Enum.Parse( typeof( AnimeBudouType ), index.ToString() ) ).ToString();
	}


	/// <summary>
	/// 最初に呼ばれる
	/// </summary>
	public override void onStart()
	{
		base.onStart();
        //必要スキル定義取得
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_PICHAN);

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
		case NORMAL:
		case SKILL_1:
		case SKILL_2:
		case SKILL_3:
		case SKILL_4:
			// Every normal attack and skill 1 to 4 shares an approach distance of 225 before the
			// character fights.
			setTargetInfightDistance( 225 );
			Infighting();
			break;

		case SPECIAL:
			// The special does not chase the target; it moves the character to the fixed point x =
			// -285.
			setTargetMovePoint( new Vector3( -285f, 0f, 0f ) );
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
		case NORMAL:
			setAnime( AnimeBudouType.Attack );
			break;

		case SKILL_1:
			setAnime( AnimeBudouType.Skill1 );
			break;

		case SKILL_2:
			setAnime( AnimeBudouType.Skill2 );
			break;

		case SKILL_3:
			setAnime( AnimeBudouType.Skill3 );
			break;

		case SKILL_4:
			setAnime( AnimeBudouType.Skill4 );
			break;

		case SPECIAL:
			setAnime( AnimeBudouType.Special );
			break;
		}
		base.goAction();
	}


}
