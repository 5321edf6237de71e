/*
 * Handles the martial artist job's skills. AttackSkill maps the single-bit skill in
 * status.skillBitNow to an approach distance and calls Infighting, and goAction plays the matching
 * clip. Each then calls the CharaBase version.
 */
using System;
using UnityEngine;
using SmoothMoves;

/// <summary>
///ジョブ　武闘家
/// </summary>
public class BudoukaMove : CharaBase
{
    public enum AnimeBudouType
    {
        Jub,
        Kick,
        Thrown,
        Hadou,
        Skill4,
        Tatumaki,
        Num,    //これは常に最後に置いとこ
    };
    /// <summary>
    /// Same numeric lookup as the other jobs: index 3 gives Hadou and index 4 gives Skill4.
    /// </summary>
    public override string getSkillAnime(int index)
    {
        return ((AnimeBudouType)Enum.Parse(typeof(AnimeBudouType), index.ToString())).ToString();
    }

    /// <summary>
    /// Bit values are 1, 2, 4, 8, 16 and 32; only an exact match with skillBitNow selects a case.
    /// </summary>
    private const int NORMAL_JUB = 1 << 0;
    private const int KICK = 1 << 1;
    private const int THROWN = 1 << 2;
    private const int HADOU = 1 << 3;
    private const int UPPER = 1 << 4;
    private const int TORNADO = 1 << 5;

    private int[] pars;
    public override void onStart()
    {
        base.onStart();
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_BUDOUKA);
        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;


    }

    public override void AttackSkill()
    {
        long bit = status.skillBitNow;
        switch (bit)
        {
            case NORMAL_JUB:
                // Distances differ per skill: 80 for the jab and UPPER, 60 for KICK, THROWN and
                // TORNADO, and 250 for HADOU, the largest value any skill here passes.
                setTargetInfightDistance(80);
                Infighting();
                break;
            case KICK:
                setTargetInfightDistance(60);
                Infighting();
                break;
            case THROWN:
                setTargetInfightDistance(60);
                Infighting();
                break;
            case HADOU:
                setTargetInfightDistance(250);
                Infighting();
                break;
            case UPPER:
                setTargetInfightDistance(80);
                Infighting();
                break;
            case TORNADO:
                setTargetInfightDistance(60);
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
            case NORMAL_JUB:
                setAnime(AnimeBudouType.Jub, string.Empty, true);
                break;
            case KICK:
                setAnime(AnimeBudouType.Kick, string.Empty, true);
                break;
            case THROWN:
                setAnime(AnimeBudouType.Thrown, string.Empty, true);
                break;
            case HADOU:
                setAnime(AnimeBudouType.Hadou, string.Empty, true);
                break;
            case UPPER:
                // UPPER plays the clip named Skill4.
                setAnime(AnimeBudouType.Skill4, string.Empty, true);
                break;
            case TORNADO:
                setAnime(AnimeBudouType.Tatumaki, string.Empty, true);
                break;
        }
        base.goAction();
    }
}
