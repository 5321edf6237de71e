/*
 * Runs one boss fight from setup to victory or timeout. StartObj stores the single instance and
 * loads the boss prefabs. setBossData works out HP and coin and calls bossCreate, which clones the
 * prefab whose name equals the BOSS_TYPE name and hands it the totals. The battle timer is stopped
 * and its OnTimeEnd leads to GameOverBoss. After each hit, checkBossdead either moves the target
 * arrow or starts a timed Invoke chain (BossDead, then Treasure) that ends in StartVictory.
 */
using UnityEngine;

public class BossManager : BattleObj {

    /// <summary>
    /// Set only in StartObj, so getInstance returns null until StartObj has run.
    /// </summary>
    static BossManager main;
    public enum BOSS_TYPE
    {
        NONE = 0,
        KingSlime = 1,
        BossGolem,
        BossKuzira,
        BossMukuro,
        BossDarkKing,
        BossDragon,


    }
    bool bossFlag;
    long bossLife;
    long bossGold;
    int bossLevel;
    BossObj[] bossOriginal;
    BossObj craftedBoss;
    bool nowBossBattle;
    public System.Action OnBossStart;
    BOSS_TYPE bossType;
    public string BossName { get; private set; }//ボスの名前

    public event System.Action OnDead;
    public override void StartObj(BattleManager mgr)
    {
        main = this;
        // Each boss adds DeadAnime to OnDead in firstMove, so clearing it here drops handlers left
        // from an earlier boss.
        OnDead = null;
        base.StartObj(mgr);
        // bossCreate finds a prefab only if its GameObject name matches a BOSS_TYPE name exactly.
        bossOriginal = Resources.LoadAll<BossObj>("Boss");
    }

    public void InitBoss()
    {
        if (craftedBoss != null)
        {
            Destroy(craftedBoss.gameObject);
            craftedBoss = null;
        }
    }

    /// <summary>
    /// BossManagerを呼び出す時専用関数
    /// </summary>
    public static BossManager getInstance()
    {
        return main;
    }

    /// <summary>
    /// ボスの基本HPを取得
    /// </summary>
    public static long GetBaseBossLife(int level)
    {
        // Linear in level: level 2 gives 25000 + 2 * 25000 = 75000.
        return 25000 + (level * 25000);
    }

    /// <summary>
    /// レベルを適用したボスHPを取得
    /// </summary>
    public static long GetLevelToBossLife(long life, int level)
    {
        // Adds 25% per level: life 100000 at level 4 gives 100000 + 100000 * 4 * 0.25 = 200000.
        return life + (long)(life * level * 0.25f);
    }

    /// <summary>
    ///  ボスのステータスセッター
    /// </summary>
    public void setBossData(BOSS_TYPE type, int level)
    {
        bossLevel = level;
        long life = GetBaseBossLife(level);
        // Integer Random.Range excludes its upper bound, so level 2 gives 250 + 400 + 0..59, which
        // is 650 to 709.
        long coin = 250 + level * 200 + Random.Range(0, level * 30);

        // The multiplier depends on the type. NONE matches no case, keeps the base coin and leaves
        // BossName as it was.
        switch (type)
        {
            case BOSS_TYPE.KingSlime:
                coin = coin * 1;
                BossName = "スライムキング";
                break;
            case BOSS_TYPE.BossGolem:
                coin = coin * 3;
                BossName = "ギガントハンド";
                break;
            case BOSS_TYPE.BossKuzira:
                coin = coin * 5;
                BossName = "ホエルンガ";
                break;
            case BOSS_TYPE.BossMukuro:
                coin = coin * 10;
                BossName = "阿修羅骸";
                break;
            case BOSS_TYPE.BossDarkKing:
                coin = coin * 15;
                BossName = "大魔王ドラモス";
                break;

            case BOSS_TYPE.BossDragon:
                coin = coin * 30;
                BossName = "ドラゴン";
                break;
        }


        var stage = StageDataBaseManager.getInstance().getNowSelStage();
        // The stage adjustment comes before level scaling, so the level percentage applies to the
        // stage-adjusted life.
        life = EnemyManager.AddLifeStageVal(stage, life);

        life = GetLevelToBossLife(life, level);


        bossFlag = true;
        this.bossType = type;
        this.bossLife = life;
        this.bossGold = coin;
        this.bossCreate();

        // Each call adds another bossGameOver subscription. It is removed again only by
        // bossGameOver or checkBossdead.
        battleManager.GetBattleTimer().StopTimerMove();
        battleManager.GetBattleTimer().OnTimeEnd += bossGameOver;

    }

    public System.Collections.Generic.List<EnemyMove> getBossEnemyList()
    {
        return craftedBoss.getBossAttackPointList();
    }

    /// <summary>
    /// ボスの最大HPを聴衆得する
    /// </summary>
    public long GetBossMaxLife()
    {
        // Sums the parts' real max HP. This can differ from bossLife because the parts' shares use
        // integer division and some bosses override them.
        long life = 0;
        var list = craftedBoss.getBossAttackPointList();
        foreach (var data in list)
        {
            life += data.Status.maxHp;
        }
        return life;
    }

    public void bossCreate()
    {
        foreach (BossObj bossOriginObj in bossOriginal)
        {
            // The lookup is by name. If nothing matches, an error is logged and craftedBoss keeps
            // its current value.
            if (bossOriginObj.name == bossType.ToString())
            {
                craftedBoss = Instantiate(bossOriginObj);
                break;
            }
        }

        if (craftedBoss == null)
        {
            Library.LogError("bossCreate NotBOSSERR " + bossType.ToString());
        }

        craftedBoss.transform.parent = transform;
        // InitHitPoint runs the boss's firstMove, which starts the intro coroutine that later
        // calls setNowBossStart.
        craftedBoss.InitHitPoint(bossLife, bossGold, this.bossLevel);
        bossFlag = false;
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_FIRST);
        PlayerManager.GetInstance().PlayerAllWait();

        // Stops normal enemy spawning during the intro. setNowBossStart turns it back on.
        EnemyManager.getInstance().SetNotCreateFlag(true);

        var maxHp = getInstance().GetBossMaxLife();
        var name = getInstance().BossName;

        UI_Battle.main.SettingMaxLife(maxHp, name, "slimeKing", false);
        UI_Battle.main.UpdateLifePoint(maxHp, false, false);
    }

    /// <summary>
    /// ボス戦ゲームオーバー
    /// </summary>
    void bossGameOver()
    {
        battleManager.GetBattleTimer().StopTimerMove();
        battleManager.GetBattleTimer().OnTimeEnd -= bossGameOver;
        getInstance().GameOverBoss();//プレイヤーに移ります。
    }

    /// <summary>
    /// ボスの部位の生存状況チェックァ
    /// </summary>
    public void checkBossdead()
    {
        System.Collections.Generic.List<EnemyMove> list = getBossEnemyList();
        // If any part still has HP, the fight goes on and the arrow moves to the next live part in
        // the target order.
        for (int a = 0; a < list.Count; a++)
        {
            if (list[a].getStatus().hp >= 1)
            {
                craftedBoss.targetRiset();
                return;
            }
        }

        // All parts are at zero HP here, so the death sequence runs.
        if (OnDead != null)
        {
            OnDead();
        }
        nowBossBattle = false;
        craftedBoss.targetErase();
        EnemyManager.getInstance().returnTargetArrow();
        battleManager.GetBattleTimer().StopTimerMove();
        battleManager.GetBattleTimer().OnTimeEnd -= bossGameOver;
        EnemyManager.getInstance().SetNotCreateFlag(true);
        EnemyManager.getInstance().EnemyAllDelete();

        EffectManager.main.EffectOff();
        var eff = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.BossDeadBom);
        eff.transform.localPosition = craftedBoss.transform.localPosition;
        SoundBgm.main.FeadOutBGM();

        //プレイヤーたちを決戦準備状態にする。
        PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.TURN);

        // Invoke finds methods by string name, so renaming BossDead or Treasure breaks this chain.
        // Victory starts about 6 seconds after the last part dies.
        Invoke("BossDead", 2.5f);
    }

    void BossDead()
    {
        nowBossBattle = false;
        Destroy(craftedBoss.gameObject);

        Invoke("Treasure", 3.5f);
    }

    void Treasure()
    {
        GameManager.getInstance().StartVictory();
    }

    /// <summary>
    /// プレイヤーとボスの戦いをスタート
    /// </summary>
    public void setNowBossStart()
    {
        // Called from BossObj.bossStart once the intro animation has finished.
        nowBossBattle = true;
        EnemyManager.getInstance().SetNotCreateFlag(false);
        float lifePoint = GameManager.getInstance().specialItemDataBase.GetPlayerHp();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_SCENE);
        if (OnBossStart != null) { OnBossStart(); }
        // At tutorial step 9, a help dialog is shown with time scale 0, and closing it restores
        // the battle speed.
        if (SaveLoad.GetTutorialHelp() == 9)
        {
            var dlg = DialogManager.GetInstance().createDialog(null, "ボス攻略！", "いよいよボス戦だな！\n部位ごとにHPがあって全部0にしたら撃破だ!\n[ff0000]弱点部位を攻撃すれば5倍ダメージ[-]だぜ!\n弱点をタップしろ！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            Library.timeScaleChange(0f);
            dlg.OnClose += () => { Library.UpdateBattleTimeSpeed(); };
        }
    }

    /// <summary>
    /// ボス戦
    /// </summary>
    public void GameOverBoss()
    {
        // Reached through bossGameOver when the timer runs out. It stops spawning and plays the
        // boss's game-over motion.
        EnemyManager.getInstance().SetNotCreateFlag(true);
        craftedBoss.setGameOverMove();
        nowBossBattle = false;
        EnemyManager.getInstance().returnTargetArrow();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.GAMEOVER_SCENE);
    }

    public bool getBossBattleNow()
    {
        return nowBossBattle;
    }
}
