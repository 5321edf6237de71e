/*
 * Handles the mage job's skills. AttackSkill either schedules goAction 0.1 seconds later or, for
 * BREATH_FROST, sends the character to a fixed point. goAction starts a charge effect whose length
 * grows with the skill, then plays its animation. Both overrides finish with the CharaBase
 * version.
 */
using System;
using UnityEngine;
using SmoothMoves;

/// <summary>
///ジョブ　魔法使い
/// </summary>
public class MahouMove : CharaBase
{
    public enum AnimeMahouType
    {
        magicFew,
        magic,
        frostBreath,
        magic_Cofin,
        magic_Barn,
        Skill4,
        MagicCharge,
        Num,    //これは常に最後に置いとこ
    };

    public override string getSkillAnime(int index)
    {
        return ((AnimeMahouType)Enum.Parse(typeof(AnimeMahouType), index.ToString())).ToString();
    }

    private const int NORMAL_FROST = 1 << 0;
    private const int MULTI_FROST = 1 << 1;
    private const int ICICLE = 1 << 2;
    private const int BARN = 1 << 3;
    private const int SKILL4 = 1 << 4;
    private const int BREATH_FROST = 1 << 5;

    private int[] pars;


    public override void onStart()
    {
        base.onStart();
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_MAHOU);
        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;


    }

    public override void AttackSkill()
    {
        long bit = status.skillBitNow;
        switch (bit)
        {
            case NORMAL_FROST:
                // Invoke calls goAction by name after 0.1 seconds, so base.AttackSkill below runs
                // before the animation is set.
                Invoke("goAction", 0.1f);
                break;
            case MULTI_FROST:
                Invoke("goAction", 0.1f);
                break;
            case ICICLE:
                Invoke("goAction", 0.1f);
                break;
            case BARN:
                Invoke("goAction", 0.1f);
                break;
            case SKILL4:
                Invoke("goAction", 0.1f);
                break;
            case BREATH_FROST:
                // BREATH_FROST schedules no goAction here; instead it sets the move point (-285,
                // 0, 0) and starts moving there.
                setTargetMovePoint(new UnityEngine.Vector3(-285f, 0, 0));

                this.startMoveTargetPoint();
                break;
        }

        base.AttackSkill();
    }

    public override void goAction()
    {
        long bit = status.skillBitNow;
        switch (bit)
        {
            case NORMAL_FROST:
                // The basic skill plays magicFew with no charge effect.
                setAnime(AnimeMahouType.magicFew, string.Empty, true);
                break;
            case MULTI_FROST:
                // Charge times rise from 1.0 for MULTI_FROST through 1.4, 2.2 and 3.0 to 3.5 for
                // BREATH_FROST.
                ChargeMagicEffect(1.0f);
                setAnime(AnimeMahouType.magic, string.Empty, true);
                break;
            case ICICLE:
                ChargeMagicEffect(1.4f);
                setAnime(AnimeMahouType.magic_Cofin, string.Empty, true);
                break;
            case BARN:
                ChargeMagicEffect(2.2f);
                setAnime(AnimeMahouType.magic_Barn, string.Empty, true);
                break;
            case SKILL4:
                ChargeMagicEffect(3.0f);
                setAnime(AnimeMahouType.Skill4, string.Empty, true);
                break;
            case BREATH_FROST:
                ChargeMagicEffect(3.5f);
                setAnime(AnimeMahouType.frostBreath, string.Empty, true);
                break;
        }
        base.goAction();
    }

    private void ChargeMagicEffect(float timer)
    {
        // Plays the statusup sound and makes an aura of colour (0.5, 0.5, 1), calls
        // CreateMagicSacle, then passes the charge length to SetChargeTimer.
        SoundManager.main.Play(SoundManager.SOUND_TYPE.statusup, false, 1f, 0.8f);
        AuraCreate( new Color( 0.5f, 0.5f, 1f ));
        CreateMagicSacle();                                                                                            // 指定オブジェクトを元に大きさ決定
        SetChargeTimer(timer);
        
    }
}
