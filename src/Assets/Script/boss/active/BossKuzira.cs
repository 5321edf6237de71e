/*
 * Whale boss with three parts, whose indices are fixed by the constants. The head holds 98% of the
 * HP and is targeted first. firstMove registers the lines, sets up each part's attack and the
 * target order, and binds the parts to the shared animation. Its intro slides the boss in from x
 * 650 to x 130, then calls bossStart.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossKuzira : BossObj
{
    /// <summary>
    /// Indices into AttackPoints, so the prefab must list the parts in this order.
    /// </summary>
    const int Coa = 0;
    const int Shio = 1;
    const int Hire = 2;
    [SerializeField]
    GameObject Shadow;
    const float BaseY = 15f;
    const float BaseX = 130f;
    public BossKuzira()
    {
    }

    public override void firstMove()
    {
        SerifuDataList = new List<SerifuData>();
        Vector3 serifuPoint = new Vector3(180, 300f, 5);
        SerifuDataList.Add(new SerifuData(new string[] { "ぼえー！ちいさいのう！\n我は四天王　ホエルンガ", "プランクトン相手にも\n手加減はせぬ！ぼえー！" }, StageDataBase.STAGE_RANK.BOSS, 1, serifuPoint));

        SerifuDataList.Add(new SerifuData(new string[] { "ぼえー！なめたやつらめ\nおしつぶしてやろうぞ！" }, StageDataBase.STAGE_RANK.RAID, 1, serifuPoint));
        SerifuDataList.Add(new SerifuData(new string[] { "ぼえー！鯨を乱獲するとは\n不届きものめ！" }, StageDataBase.STAGE_RANK.RAID, 10, serifuPoint));
        SerifuDataList.Add(new SerifuData(new string[] { "わしは魔王に脅されただけじゃ！\nもうやめてくれぇ！" }, StageDataBase.STAGE_RANK.RAID, 30, serifuPoint));
        List<EnemyMove> enemyList = getBossAttackPointList();
        enemyList[Coa].setName("クジラ頭");
        enemyList[Coa].EnemyAttack.StartEnemyAttack(true, Random.Range(25f, 30f), new EnemyWeapon.EnemyWeaponStatus(35f, 0));
        enemyList[Coa].setId(51);
        enemyList[Shio].setName("噴気孔");
        enemyList[Shio].setId(52);
        enemyList[Shio].EnemyAttack.StartEnemyAttack(true, Random.Range(1f, 3), new EnemyWeapon.EnemyWeaponStatus(3f, 4));

        enemyList[Hire].setName("ひれ");
        enemyList[Hire].setId(53);
        enemyList[Hire].EnemyAttack.StartEnemyAttack(true, Random.Range(1f, 3), new EnemyWeapon.EnemyWeaponStatus(3f, 4));

        // The head comes first, then the other two, so the arrow moves to them only once the
        // head's HP is gone.
        targetOrderList = new List<int>();
        targetOrderList.Add(Coa);
        targetOrderList.Add(Shio);
        targetOrderList.Add(Hire);
        StartCoroutine(FirstBossMove());
        // Set after StartCoroutine. This still works because the coroutine waits 0.01 s before
        // iTween starts moving from this position.
        transform.localPosition = new Vector3(650f, BaseY, 100f);

        animeObj.Play("first");
        foreach (var attackPoint in AttackPoints)
        {
            // Every part must be a BossAnimationObj. Otherwise the as-cast returns null and
            // SetAnimation throws.
            BossAnimationObj animationObj = attackPoint as BossAnimationObj;
            animationObj.SetAnimation(animeObj);
        }
        // Called last, so the base attack-power scaling applies to attacks already started above.
        base.firstMove();
    }

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);
        // Replaces the equal HP split, while gold stays equal. For example, life 200000 gives
        // 196000, 2000 and 2000.
        AttackPoints[Coa].SetMaxHP(life * 98 / 100);
        AttackPoints[Shio].SetMaxHP(life / 100);
        AttackPoints[Hire].SetMaxHP(life / 100);
    }

    public System.Collections.IEnumerator FirstBossMove()
    {
        yield return new WaitForSeconds(0.01f);
        iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 1.5f));
        yield return new WaitForSeconds(1.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.kuziraVoice);
        ShackManager.getInstance().shake(10f);
        animeObj.Play("first");
        yield return new WaitForSeconds(2f);
        animeObj.Play("normal");
        bossStart();
    }

    void EffectCreate(float x, float y)
    {

        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground);
        ShackManager.getInstance().shake(15.1f);
        var eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);
        Vector3 pos = gameObject.transform.localPosition;
        pos.x += x;
        pos.y += y;
        eff.transform.localPosition = pos;
    }
}
