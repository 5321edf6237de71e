/*
 * Shows a boss's spoken lines at the start of the fight. It runs as a coroutine on the BossObj. It
 * picks the first SerifuData whose rank and level match the current stage and saved level, then
 * creates one speech effect per line. Each line waits for a time that depends on the length of the
 * line before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossSerifuManager 
{

    List<BossObj.SerifuData> _serifuDataList;


    public BossSerifuManager(List<BossObj.SerifuData> serifuData)
    {
        _serifuDataList = serifuData;
    }

    public System.Collections.IEnumerator BossSerifuUpdater()
    {
        StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
        var rank = stage.rank;
        var level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevel();

        // Needs an exact level match. With data for levels 1, 10 and 30, level 5 finds nothing and
        // no line is shown.
        BossObj.SerifuData serifu = _serifuDataList.Find(x => x.Level == level && x.Rank == rank);

        if (serifu == null)
        {
            yield break;
        }

        int serifuIndex = 0;
        // Starting at 0 makes the first line appear on the first frame.
        float serifuTimer = 0f;
        while (true)
        {
            serifuTimer -= Time.deltaTime;
            if (serifuTimer <= 0)
            {
                var eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.BossSerihu) as BossSerihu;

                eff.SettingSerihu(serifu.SerifuList[serifuIndex]);

                var pos = serifu.SerifuPoint;
                pos.z = -200;
                eff.transform.localPosition = pos;
                // The next line waits length * SERIFU_TIMER + SERIFU_DELETE_TIMER + 1 seconds, so
                // longer lines stay up longer.
                serifuTimer = (serifu.SerifuList[serifuIndex].Length * BossSerihu.SERIFU_TIMER) + BossSerihu.SERIFU_DELETE_TIMER + 1;
                serifuIndex++;
                if (serifuIndex >= serifu.SerifuList.Length) { break; }

            }
            yield return null;
        }
    }
}
