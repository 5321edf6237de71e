/*
 * Sets up and runs a six-part boss made of a core and five fingers. firstMove fills the dialogue
 * list, names and numbers each part, sets the target order, starts each part's attack timer and
 * launches the GolemMove entrance, which ends by calling bossStart. InitHitPoint gives half the
 * total life to the core and splits the other half among the fingers. During the entrance,
 * EffectCreate places ground impacts relative to the boss, so they follow wherever the boss has
 * moved to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossGolem : BossObj
{


    const int Coa = 0;
    const int Finger1 = 1;
    const int Finger2 = 2;
    const int Finger3 = 3;
    const int Finger4 = 4;
    const int Finger5 = 5;

    /// <summary>
    /// BaseX is both the x the entrance tween slides to and the x the boss is fixed at when the
    /// fight begins; BaseY stays the same throughout.
    /// </summary>
    const float BaseY = 15;
    const float BaseX = 130;

    public override void firstMove()
    {

        SerifuDataList = new List<BossObj.SerifuData>();

        Vector3 setPosition = new Vector3(180, 300, 5);



        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "お初にお目にかかる\n私はギガントアーム",
                "スライムキングを屠った\n実力を見せていただこう"}, StageDataBase.STAGE_RANK.BOSS, 1, setPosition));

        SerifuDataList.Add(
        new SerifuData(new string[] { 
                "この前は不覚をとったが\n今度はそうはいかんぞ" }, StageDataBase.STAGE_RANK.RAID, 1, setPosition));

        SerifuDataList.Add(
        new SerifuData(new string[] { 
                "まさこれほどやるとは・・\n手だけではここらが限界か" }, StageDataBase.STAGE_RANK.RAID, 10, setPosition));

        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "あがが・・\n本来の姿ならこんなやつら・・"}, StageDataBase.STAGE_RANK.RAID, 30, setPosition));


        List<EnemyMove> list = getBossAttackPointList();


        list[Coa].setName("コア");

        list[Finger1].setId(56);
        list[Finger1].setName("おやゆび");
        list[Finger1].setId(51);

        list[Finger2].setName("ひとさしゆび");
        list[Finger2].setId(52);

        list[Finger3].setName("なかゆび");
        list[Finger3].setId(53);

        list[Finger4].setName("くすりゆび");
        list[Finger4].setId(54);

        list[Finger5].setName("こゆび");
        list[Finger5].setId(55);

        targetOrderList = new List<int>();

        // Fingers are targeted from the little finger to the thumb, and the core only after all
        // five.
        targetOrderList.Add(Finger5);
        targetOrderList.Add(Finger4);
        targetOrderList.Add(Finger3);
        targetOrderList.Add(Finger2);
        targetOrderList.Add(Finger1);
        targetOrderList.Add(Coa);


        // The core attacks on a long 20 to 25 second timer, each finger on a short 3 to 5 second
        // one.
        list[Coa].EnemyAttack.StartEnemyAttack(true, Random.Range(20f, 25f), new EnemyWeapon.EnemyWeaponStatus(20, 0));
        list[Finger1].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 5f), new EnemyWeapon.EnemyWeaponStatus(1, 4));
        list[Finger2].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 5f), new EnemyWeapon.EnemyWeaponStatus(1, 4));
        list[Finger3].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 5f), new EnemyWeapon.EnemyWeaponStatus(1, 5));
        list[Finger4].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 5f), new EnemyWeapon.EnemyWeaponStatus(1, 6));
        list[Finger5].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 5f), new EnemyWeapon.EnemyWeaponStatus(1, 6));

        StartCoroutine(GolemMove());

        // Starts far to the right at z -50; GolemMove moves it to z 120 when the fight begins.
        transform.localPosition = new Vector3(1230, BaseY, -50);

        animeObj.Play("first");
    

        foreach (EnemyMove attackPoint in AttackPoints)
        {
            BossAnimationObj animationObj = attackPoint as BossAnimationObj;
            animationObj.SetAnimation(animeObj);
        }


        base.firstMove();
    }

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);


        // Example: life 1000 gives the core 500 and each finger 100. Life 99 gives the core 49 and
        // each finger 9, so only 94 of 99 points are assigned, because integer division drops
        // remainders.
        long baseLife = life / 2;
        long fingerLife = life / 2 / 5;

        AttackPoints[Coa].SetMaxHP(baseLife);
        AttackPoints[Finger1].SetMaxHP(fingerLife);
        AttackPoints[Finger2].SetMaxHP(fingerLife);
        AttackPoints[Finger3].SetMaxHP(fingerLife);
        AttackPoints[Finger4].SetMaxHP(fingerLife);
        AttackPoints[Finger5].SetMaxHP(fingerLife);

    }


    public IEnumerator GolemMove()
    {
        yield return new WaitForSeconds(0.01f);
        // The 0.01 second wait lets firstMove set the start position after StartCoroutine returns.
        // The boss then slides to BaseX in 0.2 seconds.
        iTween.MoveTo(gameObject, iTween.Hash("x", BaseX, "time", 0.2f));

        animeObj.Play("first");

        yield return new WaitForSeconds(1.2f);
       
        // Six ground impacts, 150 units below the boss, sweep across x offsets 0, 50, 30, 0, -30
        // and -50.
        EffectCreate(0, -150);

        yield return new WaitForSeconds(0.4f);

        EffectCreate(50, -150);

        yield return new WaitForSeconds(0.2f);

        EffectCreate(30, -150);

        yield return new WaitForSeconds(0.2f);

        EffectCreate(0, -150);

        yield return new WaitForSeconds(0.2f);

        EffectCreate(-30, -150);

        yield return new WaitForSeconds(0.2f);

        EffectCreate(-50, -150);

        yield return new WaitForSeconds(2f);

        transform.localPosition = new Vector3(BaseX, BaseY, 120);

       

        animeObj.Play("normal");

        bossStart();


    }


    private void EffectCreate(float x, float y)
    {


        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false);

        ShackManager.getInstance().shake(15.1f);

        EffectMain eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);

        // Example: with the boss at (130, 15) and offsets (50, -150), the effect lands at (180,
        // -135); z is kept from the boss.
        Vector3 pos = transform.localPosition;

        pos.x += x;

        pos.y += y;

        eff.transform.localPosition = pos;

    }
}
