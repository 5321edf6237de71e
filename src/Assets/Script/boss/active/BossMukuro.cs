/*
 * Skeleton boss with eight parts: head, body and six weapons. All weapons share one power value
 * and one attack-interval range. The arrow goes through three weapons, then the body, then the
 * remaining weapons, and the head last. HP is split by fixed percentages in InitHitPoint. The
 * intro slides the boss in from x 1000 and plays timed sound cues before bossStart.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossMukuro : BossObj
{
    /// <summary>
    /// Indices into AttackPoints. The prefab's part order must match them.
    /// </summary>
    const int Head = 0;
    const int Body = 1;
    const int Weapon1 = 2;//むくろ
    const int Weapon2 = 3;//ほね
    const int Weapon3 = 4;//どくろ
    const int Weapon4 = 5;//ぼーん
    const int Weapon5 = 6;//メイド
    const int Weapon6 = 7;//よみ

    const float BaseY = 15f;
    const float BaseX = 50f;
    public BossMukuro()
    {
    }

    public override void firstMove()
    {
        SerifuDataList = new List<SerifuData>();
        Vector3 serifuPoint = new Vector3(180, 315f, 5);
        SerifuDataList.Add(new SerifuData(new string[] { "くかか！よくきたな肉ども！\n俺こそが四天王アシュラムクロ", "お前らも俺と同じ骨に\nしてやろう！きえぇぇー！" }, StageDataBase.STAGE_RANK.BOSS, 1, serifuPoint));

        SerifuDataList.Add(new SerifuData(new string[] { "この俺は不死身！\nさあ骨に変えてやろう！" }, StageDataBase.STAGE_RANK.RAID, 1, serifuPoint));
        SerifuDataList.Add(new SerifuData(new string[] { "死ねば死ぬほどパワーアップ！\nきえぇぇー！" }, StageDataBase.STAGE_RANK.RAID, 10, serifuPoint));
        SerifuDataList.Add(new SerifuData(new string[] { "そろそろ骨折が多くなってきたぜ\nいい加減殴るのはやめてくれ！" }, StageDataBase.STAGE_RANK.RAID, 30, serifuPoint));

        List<EnemyMove> enemyList = getBossAttackPointList();
        enemyList[Head].setName("しゃれこうべ");
        enemyList[Head].EnemyAttack.StartEnemyAttack(false, Random.Range(5f, 10f), new EnemyWeapon.EnemyWeaponStatus(0f, 0));
        enemyList[Head].setId(51);

        enemyList[Body].setName("ほねそうこう");
        enemyList[Body].setId(52);
        enemyList[Body].EnemyAttack.StartEnemyAttack(false, Random.Range(1f, 6f), new EnemyWeapon.EnemyWeaponStatus(0f, 0));

        //武器関係
        float minTime = 8f;
        // Shared by all six weapons. Each draws its own interval between 8 and 12 seconds, so
        // their attacks do not line up.
        float maxTime = 12f;
        float power = 8f;
        int weaponIndex = 4;

        enemyList[Weapon1].setName("名刀むくろ");
        enemyList[Weapon1].setId(53);
        enemyList[Weapon1].EnemyAttack.StartEnemyAttack(true, Random.Range(minTime, maxTime), new EnemyWeapon.EnemyWeaponStatus(power, weaponIndex));
        enemyList[Weapon2].setName("名刀ほね");
        // All six weapons use the same id, 53.
        enemyList[Weapon2].setId(53);
        enemyList[Weapon2].EnemyAttack.StartEnemyAttack(true, Random.Range(minTime, maxTime), new EnemyWeapon.EnemyWeaponStatus(power, weaponIndex));
        enemyList[Weapon3].setName("名刀どくろ");
        enemyList[Weapon3].setId(53);
        enemyList[Weapon3].EnemyAttack.StartEnemyAttack(true, Random.Range(minTime, maxTime), new EnemyWeapon.EnemyWeaponStatus(power, weaponIndex));
        enemyList[Weapon4].setName("名刀ぼーん");
        enemyList[Weapon4].setId(53);
        enemyList[Weapon4].EnemyAttack.StartEnemyAttack(true, Random.Range(minTime, maxTime), new EnemyWeapon.EnemyWeaponStatus(power, weaponIndex));
        enemyList[Weapon5].setName("名刀めいど");
        enemyList[Weapon5].setId(53);
        enemyList[Weapon5].EnemyAttack.StartEnemyAttack(true, Random.Range(minTime, maxTime), new EnemyWeapon.EnemyWeaponStatus(power, weaponIndex));
        enemyList[Weapon6].setName("名刀よみ");
        enemyList[Weapon6].setId(53);
        enemyList[Weapon6].EnemyAttack.StartEnemyAttack(true, Random.Range(minTime, maxTime), new EnemyWeapon.EnemyWeaponStatus(power, weaponIndex));

        // The head is last in the order, so it only gets the arrow after the body and every weapon
        // are at zero HP.
        targetOrderList = new List<int>();
        targetOrderList.Add(Weapon1);
        targetOrderList.Add(Weapon2);
        targetOrderList.Add(Weapon3);
        targetOrderList.Add(Body);
        targetOrderList.Add(Weapon4);
        targetOrderList.Add(Weapon5);
        targetOrderList.Add(Weapon6);
        targetOrderList.Add(Head);
        StartCoroutine(FirstBossMove());
        // The boss starts off-screen and FirstBossMove moves it to BaseX in 0.5 s.
        transform.localPosition = new Vector3(1000, BaseY, 100f);

        animeObj.Play("first");
        foreach (var attackPoint in AttackPoints)
        {
            BossAnimationObj animationObj = attackPoint as BossAnimationObj;
            animationObj.SetAnimation(animeObj);
        }
        base.firstMove();
    }

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // The percentages 20+30+5+5+10+10+10+10 add up to 100. Life 100000 gives 20000, 30000,
        // 5000, 5000 and 10000 for each of the last four. Integer division can make the total a
        // few points short.
        AttackPoints[Head].SetMaxHP(life * 20 / 100);
        AttackPoints[Body].SetMaxHP(life * 30 / 100);
        AttackPoints[Weapon1].SetMaxHP(life * 05 / 100);
        AttackPoints[Weapon2].SetMaxHP(life * 05 / 100);
        AttackPoints[Weapon3].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon4].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon5].SetMaxHP(life * 10 / 100);
        AttackPoints[Weapon6].SetMaxHP(life * 10 / 100);
    }


    public System.Collections.IEnumerator FirstBossMove()
    {
        // The timeline is 0.01 s, a 0.5 s move, six cues 0.2 s apart with the last gap 0.6 s, the
        // voice, then 2.2 s. bossStart comes about 4.3 s in.
        yield return new WaitForSeconds(0.01f);

        iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 0.5f));
        animeObj.Play("first");
        yield return new WaitForSeconds(0.5f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1, 0.8f);
        yield return new WaitForSeconds(0.2f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.AxGesture, false, 1, 0.8f);
        yield return new WaitForSeconds(0.6f);
        // The voice comes after the sixth cue and is the last sound before the pause that ends in
        // bossStart.
        SoundManager.main.Play(SoundManager.SOUND_TYPE.MukuroVoice, true, 1, 0.8f);
        yield return new WaitForSeconds(0.2f);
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
