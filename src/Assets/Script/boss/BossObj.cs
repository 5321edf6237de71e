/*
 * Base class for boss prefabs. Each boss is made of EnemyMove parts held in AttackPoints.
 * BossManager calls InitHitPoint, which calls firstMove. Subclasses override firstMove to name the
 * parts, start their attacks, fill targetOrderList and start an intro coroutine that ends in
 * bossStart. bossStart begins the fight, places the weakness arrow and shows the boss's lines.
 * Update calls Move every frame unless home-map mode is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossObj : MonoBehaviour
{
    //ターゲットの弱点となるオブジェクトたちの順番リスト
    protected List<int> targetOrderList;

    [SerializeField]
    protected SmoothMoves.BoneAnimation animeObj;
    /// <summary> ターゲットになった時に現れる矢印オブジェクト </summary>
    [SerializeField]
    private GameObject targetOriginal;
    /// <summary> ターゲットオブジェクト </summary>
    GameObject targetObj;
    /// <summary> ボスの攻撃箇所 </summary>
    [SerializeField]
    protected List<EnemyMove> AttackPoints;
    /// <summary>ターゲット移動スピード</summary>
    float targetTimer;
    protected bool normalMoveOk;

    private float gameOverMoveX = -400f;
    protected bool isGameOverMove = true;

    protected List<SerifuData> SerifuDataList = new List<SerifuData>();
    public BossObj()
    {

    }

    void Start()
    {
        normalMoveOk = false;
        // Start runs after InitHitPoint has already been called. The arrow exists in time only
        // because every intro coroutine waits before calling bossStart.
        targetObj = Instantiate(targetOriginal);
        targetObj.transform.parent = transform;
        targetObj.gameObject.SetActive(false);
    }

    bool homeObj = false;
    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // homeObj is set by SettingHomeMapMode and stops Move for good.
        if (homeObj) { return; }
        Move();
    }

    public void targetErase()
    {
        normalMoveOk = false;
        targetObj.gameObject.SetActive(false);
    }

    public void targetRiset()
    {
        // The first part in the order with HP above zero gets the arrow, shifted 24 on z, and is
        // marked as the weak point. If none are alive, the arrow is left as it was.
        for (int a = 0; a < targetOrderList.Count; a++)
        {
            EnemyMove em = AttackPoints[targetOrderList[a]];
            if (em.getStatus().hp <= 0) { continue; }
            Vector3 vec = em.transform.localPosition;
            vec.z -= 24;
            targetObj.transform.localPosition = vec;
            targetObj.gameObject.SetActive(true);
            em.setTargetWeak(true);
            break;
        }
    }

    /// <summary> ボスのライフとお金初期化 </summary>
    public virtual void InitHitPoint(long life, long gold,int level)
    {
        // Splits life and gold equally with integer division. For example, 100000 over 3 parts
        // gives 33333 each and drops the remainder. Subclasses may then overwrite the HP shares.
        for (int a = 0; a < AttackPoints.Count; a++)
        {
            AttackPoints[a].CreateData(EnemyStatus.ENEMY_TYPE.Boss, 1, 1, EnemyStatus.ENEMY_CONDITION.BOSS);
            AttackPoints[a].SetMaxHP(life / AttackPoints.Count);
            AttackPoints[a].SetGold(gold / AttackPoints.Count);
        }
        // Stored before firstMove because the base firstMove uses it to raise each part's attack
        // power.
        _bossLevel = level;
        firstMove();
    }

    int _bossLevel = 0;
    public void bossStart()
    {
        BossBgmPlay();
        BossManager.getInstance().setNowBossStart();
        normalMoveOk = true;
        targetRiset();
        Invoke("BossSerifu", 0.5f);
    }

    private void BossSerifu()
    {
        var serifuManager = new BossSerifuManager(SerifuDataList);
        StartCoroutine(serifuManager.BossSerifuUpdater());
    }

    protected virtual void BossBgmPlay()
    {
        SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.boss);
    }

    public bool getMoveOk()
    {
        return normalMoveOk;
    }

    public virtual void firstMove()
    {
        // BossManager clears OnDead in StartObj, so only bosses created after that receive the
        // death call.
        BossManager.getInstance().OnDead += DeadAnime;
        var attackList = getBossAttackPointList();
        foreach (var attackPoint in attackList)
        {
            attackPoint.EnemyAttack.PowerAddToLevel(this._bossLevel);
        }

    }
    public virtual void Move()
    {

    }

    public System.Collections.Generic.List<EnemyMove> getBossAttackPointList()
    {
        return AttackPoints;
    }

    public void setGameOverMove()
    {
        // Also stops the intro and line coroutines, since both run on this object.
        StopAllCoroutines();
        StartCoroutine(GameOver());
    }
    protected virtual System.Collections.IEnumerator GameOver()
    {
        normalMoveOk = false;
        UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.Num);
        Library.timeScaleChange(1f);
        SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, true, 1, 0.8f);
        SoundBgm.main.FeadOutBGM();
        yield return new WaitForSeconds(1.5f);

        // The slide is -400 and later +200, so the boss ends 200 to the left. Subclasses can turn
        // it off with isGameOverMove.
        if (isGameOverMove) { 
            iTween.MoveAdd(this.gameObject, iTween.Hash("x", gameOverMoveX, "time", 0.3f, "easeType", iTween.EaseType.linear));
        }
        yield return new WaitForSeconds(0.1f);
        PlayerManager.GetInstance().PlayerDead();
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground);
        ShackManager.getInstance().shake(20.1f);
        yield return new WaitForSeconds(0.5f);

        if (isGameOverMove) { 
            iTween.MoveAdd(this.gameObject, iTween.Hash("x", 200, "time", 1.5f, "easeType", iTween.EaseType.linear));
        }
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);


    }



    /// <summary>
    /// ホームマップでステータスやスロット起動時にボスの攻撃部位は消えます
    /// </summary>
    public void SettingHomeMapMode()
    {
        System.Collections.Generic.List<EnemyMove> enemyList = getBossAttackPointList();
        for (int a = 0; a < enemyList.Count; a++)
        {
            enemyList[a].gameObject.SetActive(false);
        }

        homeObj = true;
    }
    /// <summary> ステージをクリアしたらしたらボス死亡モーション起動 </summary>
    protected virtual void DeadAnime()
    {
        // Puts time back to normal speed, because the tutorial dialog can leave it at 0.
        StopAllCoroutines();
        Library.timeScaleChange(1f);
        if (animeObj != null)
        {
            animeObj.Play("dead");
        }

    }

    /// <summary>
    /// One set of boss lines, shown only when the current stage rank and the saved level both match
    /// exactly.
    /// </summary>
    public class SerifuData
    {
        public Vector3 SerifuPoint { get; private set; }
        public string[] SerifuList { get; private set; }
        public StageDataBase.STAGE_RANK Rank { get; private set; }
        public int Level { get; private set; }

        /// <summary>
        /// セリフデータ、発生するランク、レベル
        /// </summary>
        public SerifuData(string[] serifuList, StageDataBase.STAGE_RANK rank, int level, Vector3 point)
        {
            SerifuList = serifuList;
            Rank = rank;
            Level = level;
            SerifuPoint = point;
        }
    }
}
