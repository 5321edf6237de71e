/*
 * Sets up and runs a four-part dragon boss. firstMove fills the dialogue list, clears the dark
 * king victory flag, configures each part's name, id and attack timer, sets the target order and
 * starts the FirstBossMove entrance, which ends by calling bossStart. InitHitPoint divides the
 * total life among the parts. The empty BossBgmPlay override leaves the music to the entrance
 * coroutine, which starts the dragon track itself. GameOver replaces the base ending with a roar,
 * the player's death and the game over screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossDragon : BossObj
{


    const int Orbu = 0;
    const int Head = 1;
    const int UpperBody = 2;
    const int UnderBody = 3;


    private float checkTimer;
    public override void firstMove()
    {

        SerifuDataList = new List<BossObj.SerifuData>();

        Vector3 setPosition = new Vector3(180, 375, 5);



        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "恐怖したか？後悔したか？\nこれぞ我輩の真の姿",
                "ゴミムシにしてはよくやった\nがもはやここまでだ",
                "一匹残らず塵に変えてくれよう！\nガァァァァ！"}, StageDataBase.STAGE_RANK.BOSS, 1, setPosition));

        // Three further lines are tagged with the RAID rank and the numbers 1, 10 and 30,
        // alongside the BOSS-rank opening speech.
        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "ゴミムシどもがぁぁ！\n殺してやる！殺してやるぞ！"}, StageDataBase.STAGE_RANK.RAID, 1, setPosition));

        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "ゴミムシ、いやゆうしゃたちよ\nここまでやるとは思わなかったぞ"}, StageDataBase.STAGE_RANK.RAID, 10, setPosition));

        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "か、顔が痛い！\nもう殴るのはやめてくれぇ！"}, StageDataBase.STAGE_RANK.RAID, 30, setPosition));

        // Reset so the flag starts false for this fight; the dark king's DeadAnime is the code
        // that sets it true.
        GameManager.getInstance().IsDarkKingVictory = false;

        List<EnemyMove> list = getBossAttackPointList();


        list[Orbu].setName("龍玉");
        list[Orbu].EnemyAttack.StartEnemyAttack(true, Random.Range(30f, 35f), new EnemyWeapon.EnemyWeaponStatus(30, 2));
        list[Orbu].setId(51);

        list[Head].setName("龍顔");
        list[Head].setId(52);
        list[Head].EnemyAttack.StartEnemyAttack(true, Random.Range(10f, 15f), new EnemyWeapon.EnemyWeaponStatus(20, 2));

        list[UpperBody].setName("龍躰・上");
        list[UpperBody].setId(53);
        list[UpperBody].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 7f), new EnemyWeapon.EnemyWeaponStatus(10, 2));

        list[UnderBody].setName("龍躰・下");
        list[UnderBody].setId(53);
        list[UnderBody].EnemyAttack.StartEnemyAttack(true, Random.Range(3f, 7f), new EnemyWeapon.EnemyWeaponStatus(10, 2));

        targetOrderList = new List<int>();

        // Both body halves are targeted first, then the head, and the orb last.
        targetOrderList.Add(UpperBody);
        targetOrderList.Add(UnderBody);
        targetOrderList.Add(Head);
        targetOrderList.Add(Orbu);


        StartCoroutine(FirstBossMove());

        transform.localPosition = new Vector3(380, 0, 100);

        foreach (EnemyMove attackPoint in AttackPoints)
        {
            BossAnimationObj animationObj = attackPoint as BossAnimationObj;
            animationObj.SetAnimation(animeObj);
        }


        isGameOverMove = false;
        base.firstMove();
    }

    public override void Move()
    {
        base.Move();

        checkTimer += Time.deltaTime;
    }

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // Splits life 50/30/10/10 percent with integer division. Life 1000 gives 500, 300, 100 and
        // 100, while life 15 gives 7, 4, 1 and 1, so a few points of the total can be dropped.
        AttackPoints[Orbu].SetMaxHP(life * 50 / 100);
        AttackPoints[Head].SetMaxHP(life * 30 / 100);
        AttackPoints[UpperBody].SetMaxHP(life * 10 / 100);
        AttackPoints[UnderBody].SetMaxHP(life * 10 / 100);

    }

    /// <summary>
    /// Overridden with an empty body; the dragon BGM is started by FirstBossMove instead.
    /// </summary>
    protected override void BossBgmPlay()
    {
    }
    
    public IEnumerator FirstBossMove()
    {
        SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.dragon, true);

        // The boss graphic stays hidden through the three lightning flashes and appears only with
        // the first animation.
        animeObj.gameObject.SetActive(false);
         

        for (int i = 0; i < 3; i++)
        {

            yield return new WaitForSeconds(1.01f);

            SoundManager.main.Play(SoundManager.SOUND_TYPE.Lightning, false);
            ShackManager.getInstance().shake(30);

            EffectMain ef = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
            ef.SetEffectPattern(Flash.Color_Purple);
        }


        yield return new WaitForSeconds(1.01f);

        animeObj.gameObject.SetActive(true);
        animeObj.Play("first");



        yield return new WaitForSeconds(2f);
        FlashAndShake();

        yield return new WaitForSeconds(2f);
        FlashAndShake();

        yield return new WaitForSeconds(2f);
        FlashAndShake();

        yield return new WaitForSeconds(2f);
        FlashAndShake();

        yield return new WaitForSeconds(4f);

        for (int i = 0; i < 3; i++)
        {

            

            SoundManager.main.Play(SoundManager.SOUND_TYPE.Dragon, false);

            // Each roar shakes harder (50.1) than the flashes (15) or the lightning (30).
            ShackManager.getInstance().shake(50.1f);

            yield return new WaitForSeconds(1f);

        }



        yield return new WaitForSeconds(2f);
        animeObj.Play("normal");


        // The entrance lasts about 21 seconds: 4.04 of lightning and reveal, 8 of flashes, a 4
        // second pause, 3 of roars and 2 more before the normal animation.
        bossStart();


    }

    private void FlashAndShake()
    {
        ShackManager.getInstance().shake(15);

        EffectMain flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash);
        flash.SetEffectPattern(Flash.Color_Purple);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false);
    }

    /// <summary>
    /// Places a ground effect at the boss's current local position shifted by (x, y), with a ground
    /// sound and a 15.1 shake.
    /// </summary>
    private void EffectCreate(float x, float y)
    {


        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false);

        ShackManager.getInstance().shake(15.1f);

        EffectMain eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Ground);

        Vector3 pos = transform.localPosition;

        pos.x += x;

        pos.y += y;

        eff.transform.localPosition = pos;

    }

    protected override IEnumerator GameOver()
    {
        // Cleared first, before any wait, so the flag is already off for the whole ending.
        normalMoveOk = false;

        SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, true);
        SoundBgm.main.FeadOutBGM();

        FlashAndShake();

        yield return new WaitForSeconds(2f);

     

        animeObj.Play("gameOver");

        yield return new WaitForSeconds(2.3f);

        SoundManager.main.Play(SoundManager.SOUND_TYPE.Dragon, false);

        // The player dies 4.3 seconds into the ending, and the game over UI opens 1.5 seconds
        // later, about 5.8 seconds after the coroutine starts.
        PlayerManager.GetInstance().PlayerDead();
        FlashAndShake();
        ShackManager.getInstance().shake(20.1f);

        yield return new WaitForSeconds(1.5f);

        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
    }
}
