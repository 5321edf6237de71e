/*
 * Handles the Braver job's skills. The single-bit skill in status.skillBitNow picks one of six
 * constants: AttackSkill passes an approach distance of 120 to setTargetInfightDistance for every
 * one and calls Infighting, and goAction plays the matching animation clip. Both overrides end
 * with the CharaBase version, so the shared behaviour runs after the job step.
 */
using System;
using UnityEngine;
using SmoothMoves;
/// <summary>
///ジョブ　ブレイバー
/// </summary>
public class BraverMove : CharaBase
{
    /// <summary>
    /// Clip names used by setAnime and getSkillAnime; a member's position is the index
    /// getSkillAnime accepts, so reordering members changes which clip an index names.
    /// </summary>
    public enum AnimeBreaverType
    {
        slash,
        w_slash,
        charge,
        rash,
        Raiden,
        t_slash2,
        Num,    //これは常に最後に置いとこ
    };

    public override string getSkillAnime(int index)
    {
        // Enum.Parse accepts the numeric string, so index 2 yields charge; an index with no
        // member, such as 7, comes back as its own digits.
        return ((AnimeBreaverType)Enum.Parse(typeof(AnimeBreaverType), index.ToString())).ToString();
    }

    /// <summary>
    /// Skill bits are 1 to 32. The switches below test for equality, so a skillBitNow with two bits
    /// set, such as 3, matches no case and only the base call runs.
    /// </summary>
    private const int NORMAL_SLASH = 1 << 0;
    private const int V_SLASH = 1 << 1;
    private const int CHARGE = 1 << 2;
    private const int SHIELD_BASCH = 1 << 3;
    private const int LIGHTNING_MAGIC = 1 << 4;
    private const int LIGHTNING_SLASH = 1 << 5;

    private int[] pars;

    public override void onStart()
    {
        base.onStart();
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_BRAVER);
        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;

    }

    public override void AttackSkill()
    {
        long bit = status.skillBitNow;
        switch(bit){
            case NORMAL_SLASH:
                setTargetInfightDistance(120);
                Infighting();
                break;
            case V_SLASH:
                setTargetInfightDistance(120);
                Infighting();
                break;
            case CHARGE:
                setTargetInfightDistance(120);
                Infighting();
                break;
            case SHIELD_BASCH:
                setTargetInfightDistance(120);
                Infighting();
                break;
            case LIGHTNING_MAGIC:
                setTargetInfightDistance(120);
                Infighting();
                break;
            case LIGHTNING_SLASH:
                setTargetInfightDistance(120);
                Infighting();
                break;
        }

        base.AttackSkill();
    }

    public override void goAction()
    {
        long bit = status.skillBitNow;
        switch (bit)
        {
            case NORMAL_SLASH:
                setAnime(AnimeBreaverType.slash, string.Empty, true);
                break;
            case V_SLASH:
                setAnime(AnimeBreaverType.w_slash, string.Empty, true);
                break;
            case CHARGE:
                setAnime(AnimeBreaverType.charge, string.Empty, true);
                break;
            case SHIELD_BASCH:
                setAnime(AnimeBreaverType.rash, string.Empty, true);
                break;
            case LIGHTNING_MAGIC:
                setAnime(AnimeBreaverType.t_slash2, string.Empty, true);
                break;
            case LIGHTNING_SLASH:
                setAnime(AnimeBreaverType.Raiden, string.Empty, true);
                break;
        }
        base.goAction();
    }
}
