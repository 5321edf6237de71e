/*
 * Sets up and runs a three-part boss. firstMove fills the dialogue list, gives each attack point a
 * name, an id and an attack timer, and sets the order in which targets are chosen. It then starts
 * the FirstBossMove entrance coroutine, which ends by calling bossStart. InitHitPoint splits the
 * total life across the parts, and Move hides the flame object that matches each part once that
 * part's hp reaches zero. DeadAnime is hooked to the BossManager death event; it sets a victory
 * flag on one stage and then plays the death animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossDarkKing : BossObj
{

    [SerializeField]
    List<GameObject> flameObjectList;

    /// <summary>
    /// The same indexes are used for the attack point list and for flameObjectList, so both lists
    /// must hold the parts in this order.
    /// </summary>
    const int Body = 0;
    const int Right = 1;
    const int Left = 2;


    /// <summary>
    /// Accumulates frame time so the hp check in Move runs about twice a second instead of every
    /// frame.
    /// </summary>
    float checkTimer;

	public override void firstMove()
    {

        SerifuDataList = new List<BossObj.SerifuData>();

        Vector3 setPosition = new Vector3(180, 215, 5);



        SerifuDataList.Add(
          new SerifuData(new string[] { 
                "やあゴミムシの諸君！\n我輩は大魔王ドラモス様じゃ",
                "わざわざ自分から火に入るとは\n身の程知らずなゴミムシだな！",
                "我輩に逆らったことを\n後悔しながら死ねぃ！"}, StageDataBase.STAGE_RANK.BOSS, 1, setPosition));

        List<EnemyMove> list = getBossAttackPointList();

        list[Body].setName("ドラモス");
        list[Body].EnemyAttack.StartEnemyAttack(true, Random.Range(15f, 20f), new EnemyWeapon.EnemyWeaponStatus(13, 1));
        list[Body].setId(51);

        list[Right].setName("あんこくのオーブ");
        list[Right].setId(52);
        list[Right].EnemyAttack.StartEnemyAttack(true, Random.Range(6f, 8f), new EnemyWeapon.EnemyWeaponStatus(13, 1));

        list[Left].setName("あんこくのつえ");
        list[Left].setId(53);
        list[Left].EnemyAttack.StartEnemyAttack(true, Random.Range(10f, 15f), new EnemyWeapon.EnemyWeaponStatus(20, 2));

        targetOrderList = new List<int>();
         
        //左→右→本体の順番に並ぶ
        targetOrderList.Add(Left);
        targetOrderList.Add(Right);
        targetOrderList.Add(Body);
       

        // StartCoroutine runs the coroutine up to its first yield straight away, so the start
        // position below is set after the coroutine has begun. Its short opening wait lets that
        // placement land before the tween starts.
        StartCoroutine(FirstBossMove());

        transform.localPosition = new Vector3(1000, -100, 100);

        animeObj.Play("first");
 
        // Each attack point is cast to BossAnimationObj and used without a null check, so every
        // part must be of that type.
        foreach (EnemyMove attackPoint in AttackPoints)
        {
            BossAnimationObj animationObj = attackPoint as BossAnimationObj;
            animationObj.SetAnimation(animeObj);
        }
        BossManager.getInstance().OnDead += DeadAnime;
     
        base.firstMove();
    }

	public override void Move ()
	{
		base.Move ();

        checkTimer += Time.deltaTime;

        // Example: at 60 frames per second the timer passes 0.5 after about 30 frames and then
        // resets to zero.
        if (checkTimer >= 0.5f)
        {
            checkTimer = 0;

            for(int i = 0; i < AttackPoints.Count; i++)
            {
                EnemyMove move = AttackPoints[i];

                if (move.getStatus().hp <= 0)
                {
                    // flameObjectList needs an entry for every attack point index, because it is
                    // read with the same i.
                    flameObjectList[i].gameObject.SetActive(false);
                }
            }
        }
	}

    public override void InitHitPoint(long life, long gold, int level)
    {
        base.InitHitPoint(life, gold, level);

        // Splits life 50/30/20 percent. Multiplying before dividing keeps the fractions, and
        // integer division drops remainders: life 1000 gives 500, 300 and 200, while life 7 gives
        // 3, 2 and 1.
        AttackPoints[Body].SetMaxHP(life * 50 / 100);
        AttackPoints[Right].SetMaxHP(life * 30 / 100);
        AttackPoints[Left].SetMaxHP(life * 20 / 100);

    }


    public IEnumerator FirstBossMove()
    {
        yield return new WaitForSeconds(0.01f);
        // Slides the boss linearly from x 1000 to x 200 over 5.5 seconds while the flashes below
        // play.
        iTween.MoveTo(gameObject, iTween.Hash("x", 200, "time", 5.5f, "easeType", iTween.EaseType.linear));

        SoundManager.main.Play(SoundManager.SOUND_TYPE.Maou, false);

        yield return new WaitForSeconds(1f);
        FlashAndShake();

        yield return new WaitForSeconds(1f);
        FlashAndShake();

        yield return new WaitForSeconds(1f);
        FlashAndShake();

        yield return new WaitForSeconds(1f);
        FlashAndShake();

        yield return new WaitForSeconds(1f);
        FlashAndShake();

        animeObj.Play("first");

        yield return new WaitForSeconds(1f);
        FlashAndShake();

    

        // The whole entrance takes about 9 seconds (0.01, then six 1 second waits, then 3). Only
        // after that does bossStart hand control to the battle.
        yield return new WaitForSeconds(3f);
        animeObj.Play("normal");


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
    /// Plays a ground effect offset by (x, y) from the boss's current local position. It uses the
    /// same sound as FlashAndShake with a slightly stronger shake.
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

    //ダークキングを倒したよフラグ
    protected override void DeadAnime()
    {
        // The flag is set only when the current stage id is 204; on any other stage, defeat only
        // plays the death animation.
        if (GameManager.getInstance().GetBattleManager().NowStageId == 204)
        {
            
            
            GameManager.getInstance().IsDarkKingVictory = true;

        }



        animeObj.Play("dead");

    }
}
