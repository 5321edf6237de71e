/*
 * Slime king boss with four parts at indices 0 to 3. It keeps the base equal HP split, since
 * InitHitPoint is not overridden. firstMove registers the lines, names the parts, sets the target
 * order and attacks, and starts SlimeMove. SlimeMove drops the boss from high above onto a growing
 * shadow, squashes it on landing and then calls bossStart.
 */
using UnityEngine;
using System.Collections.Generic;
public class BossSlime : BossObj
{
    /// <summary> 影オブジェクト </summary>
    [SerializeField]
    GameObject Shadow;
    public BossSlime()
    {
    }


    /// <summary>
    /// boss用第一段階のムーブを設定
    /// </summary>
    public override void firstMove()
    {
        SerifuDataList = new List<SerifuData>();
        SerifuDataList.Add(new SerifuData(new string[] { "フォフォフォ　我こそは\n王の中の王スライムキング", "スライム族の恨みを思い知れ\nフォフォフォ　しねい！" }, StageDataBase.STAGE_RANK.BOSS, 1, new Vector3(180, 215f, 5)));

        SerifuDataList.Add(new SerifuData(new string[] { "フォフォフォ　\nなんどでもよみがえるぞ" }, StageDataBase.STAGE_RANK.RAID, 1, new Vector3(180, 215f, 5)));
        SerifuDataList.Add(new SerifuData(new string[] { "や、やるではないか\n少し本気を出すかのう！" }, StageDataBase.STAGE_RANK.RAID, 10, new Vector3(180, 215f, 5)));
        SerifuDataList.Add(new SerifuData(new string[] { "ひ、ひぃー！\n もういじめないでくれぇ！" }, StageDataBase.STAGE_RANK.RAID, 30, new Vector3(180, 215f, 5)));


        // The shadow is moved under BossManager so it stays on the ground while the boss falls,
        // starting at scale zero. SlimeMove moves it back under the boss at the end.
        Shadow.transform.parent = BossManager.getInstance().transform;
        Shadow.transform.localPosition = new Vector3(130, -120f, 5);
        Shadow.transform.localScale = new Vector3(0, 0, 0);
        // Starts 2000 above the screen. SlimeMove drops it to y -100 and then settles it at y 0.
        transform.localPosition = new Vector3(130, 2000, 0f);

        List<EnemyMove> enemyList = getBossAttackPointList();
        enemyList[0].setName("おうかん");
        enemyList[0].setId(51);
        enemyList[1].setName("ひだり目");
        enemyList[1].setId(52);
        enemyList[2].setName("みぎ目");
        enemyList[2].setId(53);
        enemyList[3].setName("した");
        enemyList[3].setId(54);


        targetOrderList = new List<int>();
        // Index 3 is targeted first, then 1, 2 and finally 0.
        targetOrderList.Add(3);
        targetOrderList.Add(1);
        targetOrderList.Add(2);
        targetOrderList.Add(0);

        // All four parts use the same interval range and weapon index 6. Only the power differs,
        // rising from 2 to 5 by index.
        enemyList[0].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(2f, 6));
        enemyList[1].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(3f, 6));
        enemyList[2].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(4f, 6));
        enemyList[3].EnemyAttack.StartEnemyAttack(true, Random.Range(13f, 15f), new EnemyWeapon.EnemyWeaponStatus(5f, 6));

        StartCoroutine(SlimeMove());
        // Called after the attacks have started, so the level-based power increase applies to all
        // four.
        base.firstMove();


    }

    /// <summary>
    /// スライムモンスタームーブ
    /// </summary>
    public System.Collections.IEnumerator SlimeMove()
    {
        // The shadow grows to 2 over 1 s before the drop.
        yield return new WaitForSeconds(2.5f);
        iTween.ScaleTo(Shadow, iTween.Hash("x", 2, "y", 2, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // A 0.3 s fall to y -100 while the shadow grows to 5. The squash to y scale 0.1 starts at
        // 0.2 s and lines up with the landing sound and shake.
        iTween.MoveTo(gameObject, iTween.Hash("y", -100, "time", 0.3f, "easeType", iTween.EaseType.linear));
        iTween.ScaleTo(Shadow, iTween.Hash("x", 5, "y", 5, "time", 0.3f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(gameObject, iTween.Hash("y", 0.1f, "time", 0.1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground);
        ShackManager.getInstance().shake(15.1f);
        yield return new WaitForSeconds(0.5f);
        // Scale and height return to normal over 1 s. bossStart follows about 5.8 s after the
        // coroutine began.
        iTween.ScaleTo(gameObject, iTween.Hash("y", 1f, "time", 1f, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);

        Shadow.transform.parent = transform;
        bossStart();
    }
}
