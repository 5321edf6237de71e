/*
 * Handles the princess job's skills. Every skill bit except GUNGNIR passes an approach distance of
 * 250 and calls Infighting, while GUNGNIR calls goAction at once. goAction plays the clip for the
 * current bit before the CharaBase version runs.
 */
using System;
using UnityEngine;
using SmoothMoves;

/// <summary>
///初期ジョブ　姫
/// </summary>
public class HimeMove : CharaBase
{
    public enum AnimeHimeType
    {
        lance,
        swing,
        gatling2,
        t_slash2,
        rolling3,
        tornado,
        special,
        Num,    //これは常に最後に置いとこ
    };

    /// <summary>
    /// Same numeric lookup as the other jobs: index 6 gives special.
    /// </summary>
    public override string getSkillAnime(int index)
    {
        return ((AnimeHimeType)Enum.Parse(typeof(AnimeHimeType), index.ToString())).ToString();
    }

    /// <summary>
    /// Single bits 1 to 32; skillBitNow must equal one exactly to select a case.
    /// </summary>
    private const int LANCE = 1 << 0;
    private const int SWING = 1 << 1;
    private const int GATLING = 1 << 2;
    private const int BIG_ROLLING = 1 << 3;
    private const int TORUNADO_DRILL = 1 << 4;
    private const int GUNGNIR = 1 << 5;

    private int[] pars;

    public override void onStart()
    {
        base.onStart();
        skillFixingStatus = SkillStatusFixingManager.getInstance().getSkillData(SkillStatusFixingManager.CHARA_KIND.CHARA_HIME);
        status.targetType = CharaStatus.CHARA_TARGET.NEAR_TARGET;
    }

    public override void AttackSkill()
    {
        long bit = status.skillBitNow;
        switch (bit) {
            case LANCE:
                setTargetInfightDistance(250);
                Infighting();
                break;
            case SWING:
                setTargetInfightDistance(250);
                Infighting();
                break;
            case GATLING:
                setTargetInfightDistance(250);
                Infighting();
                break;
            case BIG_ROLLING:
                setTargetInfightDistance(250);
                Infighting();
                break;
            case TORUNADO_DRILL:
                setTargetInfightDistance(250);
                Infighting();
                break;
            case GUNGNIR:
                // GUNGNIR skips setTargetInfightDistance and Infighting, and its clip is set
                // before base.AttackSkill runs.
                goAction();
                break;
        }

        base.AttackSkill();
    }

    public override void goAction()
    {
        long bit = status.skillBitNow;
        switch (bit)
        {
            case LANCE:
                setAnime(AnimeHimeType.lance, string.Empty, true);
                break;
            case SWING:
                setAnime(AnimeHimeType.swing, string.Empty, true);
                break;
            case GATLING:
                // GATLING plays gatling2 and BIG_ROLLING plays rolling3; no skill here selects
                // t_slash2.
                setAnime(AnimeHimeType.gatling2, string.Empty, true);
                break;
            case BIG_ROLLING:
                setAnime(AnimeHimeType.rolling3, string.Empty, true);
                break;
            case TORUNADO_DRILL:
                setAnime(AnimeHimeType.tornado, string.Empty, true);
                break;
            case GUNGNIR:
                setAnime(AnimeHimeType.special, string.Empty, true);
                break;
        }
        base.goAction();
    }
}
