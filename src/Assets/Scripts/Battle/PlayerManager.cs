/*
 * Manages the battle party: it turns screen taps into an attack target, pushes each character's
 * special gauge and special-skill slot to the battle UI, and runs the auto-play coroutine.
 * PlayerManagerBase.Awake calls startSetting, which stores the static instance and creates the
 * PlayerManagerAuto helper, so GetInstance is null before that Awake. A tap goes from Update to
 * SetAttackTarget and then settingTarget, which asks EnemyManager for a target. Only when an enemy
 * is found does it start the battle timer, order every player to attack and switch the scene to
 * ATTACK_SCENE. BattleStart starts the auto coroutine and BattleEnd stops it.
 */
using UnityEngine;

/// <summary>
/// プレイヤーマネージャー
/// プレイヤー全体を管理する
/// 必要な情報は得るという感じかな
/// </summary>
public class PlayerManager : PlayerManagerBase
{
    public enum ORDER : int
    {
        GANGAN,
        NOT_SKILL,
    }

    //状態の列挙
    public enum NOW_SCENE : int
    {
        STOP_SCENE,
        ATTACK_SCENE,
    }

	//自分自身の参照
	private static PlayerManager main;

    /// <summary>
    /// Turns tap positions from screen space into world space in SetAttackTarget;
    /// SettingFirstMap-style callers elsewhere reach it through getCharaCamera.
    /// </summary>
    [SerializeField]
	private Camera charaCamera;

	//判別したい場所
	[SerializeField]
	private GameObject[] PlayerPoints;

	//現在のシーン
	private NOW_SCENE scene;

	//タッチ判定
	private float touchWaitTimer;

	//プレイヤー行動命令
	private ORDER order;

    /// <summary>
    /// Created in startSetting; BattleStart runs its coroutine, so startSetting must have run
    /// first.
    /// </summary>
    PlayerManagerAuto playerManagerAuto;
    //オート行動コルーチン
    Coroutine autoMoveCoroutine = null;

    public EnemyMove NowTargetEnemy
    {
        get; private set;
    }

    /// <summary>
    /// スタート 開始前に自分自身の参照
    /// </summary>
	public override void startSetting()
	{
		base.startSetting();
		main = this;
        playerManagerAuto = new PlayerManagerAuto( this );
	}

	//プレイヤーは動きが簡単なので、GANGAN、SKILLの2つのスタンスから考える
	private void Update()
	{
		if ( GameManager.getInstance().isGameStop() ) return;

		// Debounce: once a tap is read, the timer is set to 1 and counts down by deltaTime, so
		// further taps are ignored for about one second. The timer is set even when the tap is
		// then rejected by the height band below.
		if ( touchWaitTimer <= 0 )
		{
			if ( Library.IsTouchDown() )
			{
				touchWaitTimer = 1;
				Vector3 point = Library.GetTouchPoint();
				// Screen.height is an int, so both bounds use integer division. With a height of
				// 1920 the lower bound is 480 and the upper bound is 384*4 = 1536, so only y
				// strictly between them picks a target.
				if ( point.y <= Screen.height / 4 ) //バトル画面より下で落とそうとしたら無効に
					return;
				if ( point.y >= Screen.height / 5 * 4 ) //バトル画面より上で落とそうとしたら無効に
					return;
				SetAttackTarget( point );

				// The tutorial moves from step 3 to step 4 on any tap inside the band, whether or
				// not SetAttackTarget found an enemy.
				if ( SaveLoad.GetTutorialHelp() == 3 )
				{
					SaveLoad.SetTutorialFirstHelp( 4 );
					UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
				}



			}
		}
		else
		{
			touchWaitTimer -= Time.deltaTime;
		}

		// Clearing a dead target lets the next tap, or the auto coroutine's null check, search for
		// a new one.
		if ( NowTargetEnemy != null && NowTargetEnemy.getDead() )
		{
			NowTargetEnemy = null;
		}
	}


    /// <summary>
    /// 奥義ゲージ増減の確認
    /// </summary>
    public void upDateSpecial(int index)
    {
        // isSet records whether a usable special skill slot was found; if none was found, the UI
        // is told the special cannot be used.
        bool isSet = false;
        UI_Battle_CharaStatus.main.SetPlayerSpecial( index, Players[index].status.Now_Sp );

        if (SaveLoad.GetTutorialHelp() == 4)
        {
            // Tutorial step 4 advances only the first time a gauge reaches 100. It shows a dialog
            // and sets the time scale to 0, and the OnClose handler restores the battle speed, so
            // the battle stays paused until the player closes the dialog.
            if (Players[index].status.Now_Sp >= 100f)
            {
                SaveLoad.SetTutorialFirstHelp(5);
                UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
				DialogBase dialog = DialogManager.GetInstance().createDialog( null, "奥義！", "奥義ゲージがたまったぜ！\n奥義をぶちかませ！\n下のほうにある[ff0000]奥義ボタン[-]を\n押せば奥義発動だ！", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S );
				Library.timeScaleChange(0f);
				dialog.OnClose += () => {
					Library.UpdateBattleTimeSpeed();
				};
            }
        }

        SkillFixingBase targetFixing = Players[index].skillFixingStatus;

        // Scans the character's skill slots in order. The first slot that is flagged special and
        // has a saved level of at least 1 becomes SpecialSkillIndex, and the break stops later
        // slots from overriding it.
        for (int roop = 0; roop < targetFixing.getSkillNum(); roop++)
        {
            if (targetFixing.getSpecial(roop))
            {
                if (SaveLoad.get_skill_Level((int)Players[index].charakind, roop) >= 1)
                {
                    Players[index].SpecialSkillIndex = roop;
                    UI_Battle_CharaStatus.main.SetPlayerSkill(index, roop, (int)Players[index].charakind); //反映
                    isSet = true;
                    break;
                }
            }
        }

        if( !isSet )
        {
            UI_Battle_CharaStatus.main.SettingNotUseSpecialSkill( index );
        }
    }


	public static PlayerManager GetInstance()
	{
		return main;
	}

	//プレイヤーの行動を攻撃に
	public void GoAttack( )
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			Players[roop].setAttackFlag( );
		}
	}


	//全体攻撃
	private void settingTarget( Vector3 point, float distance )
	{
		// Passes the world point and the search radius to EnemyManager, then takes its nearest
		// enemy as the current target; that can be null when no enemy qualifies.
		EnemyManager.getInstance().AttackTargetEnemys( point, -1, distance );
        NowTargetEnemy = EnemyManager.getInstance().getEnemyNear();
	}



	//   Index  : ？番目のプレイヤー
	//   mode : スキルの種類
    /// <summary>
    /// スキルの予約
    /// </summary>
    /// <returns>true:スキル予約ok</returns>
    public bool StackSkillReservation(int index, int skillIndex)
    {
        CharaBase chara = Players[index];

        // The gauge must be at least 100 and SkillSelectOk(5) must pass. On success,
        // PlaySpecialSkill runs first, so the following upDateSpecial call shows the gauge after
        // the special is spent. On failure nothing changes and false is returned, which the auto
        // coroutine ignores.
        if (chara.status.Now_Sp >= 100f && chara.status.SkillSelectOk(5))
        {
            chara.status.PlaySpecialSkill();

            upDateSpecial(index);
			if (SaveLoad.GetTutorialHelp() == 5) 
			{
				SaveLoad.SetTutorialFirstHelp( 6 );
			}

            return true;
        }
        return false;
    }

	//プレイヤーアニメーション
    public void setPlayerAnimes(animeBase.AnimeType anime)
	{
		for (int roop = 0; roop < Players.Length; roop++)
		{
			if (Players[roop] == null)
				continue;
			Players[roop].getCharaAnime().ChangeAnimeation(anime, false, false, false);
		}
	}


	//プレイヤーの配列を取得
	public CharaBase[] getPlayers()
	{
		return Players;
	}

    public CharaBase GetPlayer(int index)
    {
        // Only the upper bound is checked: an index past the end returns null, while a negative
        // index raises IndexOutOfRangeException.
        if (index >= Players.Length)
        {
            return null;
        }
        return Players[index];
    }


    //プレイヤーのカメラ取得
    public Camera getCharaCamera()
	{
		return charaCamera;
	}

	//画面をタッチしたらターゲット対象を変える
    public void SetAttackTarget(Vector3 point, float distance = 200)
	{
		// point is a screen position, such as a touch or (0,0) from auto mode, and it is converted
		// through the character camera. The default radius is 200 and auto mode passes 1000.
		Vector3 pos = GetInstance().getCharaCamera().ScreenToWorldPoint( point );

		settingTarget( pos, distance );
		// With no target the method stops here: the timer does not start, players are not ordered
		// to attack and the scene stays as it was.
		if ( NowTargetEnemy == null )
			return;

		GameManager.getInstance().GetBattleManager().GetBattleTimer().StartTimerMove();

		GetInstance().GoAttack();

		setScene( NOW_SCENE.ATTACK_SCENE );
	}

	//プレイヤー達の移動をストップ
	public void PlayerAllWait()
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			Players[roop].goWait();
		}
	}


	public EnemyMove getEnemyTarget()
	{
		return NowTargetEnemy;
	}

	public void attackTargetInit()
	{
		NowTargetEnemy = null;
	}

	private void setScene( NOW_SCENE sc )
	{
		scene = sc;
	}

	public NOW_SCENE getScene()
	{
		return scene;
	}

	public ORDER getOrder()
	{
		return order;
	}

	public void setOrder( ORDER ord )
	{
		order = ord;
	}



	//プレイヤー達の死を送る
	public void PlayerDead()
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;

			Players[roop].setDead();
		}
	}


	// バトルの初期位置
	public void PlayerStageInitPoint()
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			// Each character is placed at local x = -500 under this manager; playerStatusLoad uses
			// the same position.
			Players[roop].transform.localPosition = new Vector3( -500, 0, 0 );
		}
	}

	public void SetStatus( CharaStatus.CHARA_ACT_STATUS st )
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			Players[roop].SetStatus( st );
		}
	}


	/// <summary>
	/// プレイヤー初回生成
	/// </summary>
	public void playerStatusLoad()
	{
		// For each party slot it skips PARTY_EMPTY entries. It reuses the existing instance when
		// its charakind matches the saved id, and otherwise destroys it and instantiates
		// PlayerOriginals[savedId]. This relies on PlayerOriginals being indexed by CHARA_KIND. A
		// slot that has become empty keeps whatever instance it already held.
		for ( int pageRoop = 0; pageRoop < SaveLoad.MAX_PARTY_NUM; pageRoop++ ) {
			//キャラクター存在チェック 未設定のときはスキップ
			if ( SaveLoad.Get_Party_List( pageRoop ) == SaveLoad.PARTY_EMPTY ) {
				continue;
			}

			bool isCharacterCreate = false;

			//キャラクターがいるか確認
			if ( Players[pageRoop] == null ) {
				isCharacterCreate = true;
			} else {
				int chara_kind = ( int )Players[pageRoop].charakind;
				if ( SaveLoad.Get_Party_List( pageRoop ) != chara_kind ) { //記録されているキャラと違っていたら
					Destroy( Players[pageRoop].gameObject );
					isCharacterCreate = true;
				}
			}

			//キャラクター生成
			if ( isCharacterCreate == true ) {
				Players[pageRoop] = Instantiate( PlayerOriginals[SaveLoad.Get_Party_List( pageRoop )] );
				Players[pageRoop].charakind = (SkillStatusFixingManager.CHARA_KIND)SaveLoad.Get_Party_List(pageRoop);
			}


			// Every kept or new character is re-initialised the same way: setup, base point from
			// PlayerPoints[slot], fresh battle data, then parenting, position and scale.
			Players[pageRoop].firstSetting();
			Players[pageRoop].SetBasePoint( PlayerPoints[pageRoop] );
			Players[pageRoop].status.BattleDataInit(); //初期化
			Players[pageRoop].transform.parent = transform;
			Players[pageRoop].transform.localPosition = new Vector3( -500, 0, 0 );
			Players[pageRoop].transform.localScale = new Vector3( 1, 1, 1 );

			// charaIndex must match the array slot, because isCharacterOverLap compares it and the
			// auto coroutine passes it back as an index into Players.
			Players[pageRoop].charaIndex = pageRoop;
		}
	}





	//バトル用ステータスの初期化
	public void CharacterBattleDataAllInit()
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			Players[roop].status.BattleDataInit();
		}
	}

	//キャラクタの表示等
	public void DisplayCharacter( bool display )
	{
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			Players[roop].DisplayCharacter( display );
		}
	}

	public void SettingRenderCamera( RenderCameraManager renderCameraManager )
	{
		foreach ( CharaBase chara in Players )
		{
			if ( chara == null )
				continue;
			chara.SetRenderCamera( renderCameraManager );
		}
	}


	//他のキャラクタと重なっているか確認
	//姿は消していない
	public bool isCharacterOverLap( int idx )
	{
		// Only characters with a higher charaIndex than idx are tested, and Players[idx] must be
		// non-null. For example, with idx 0 at (0,0) and slot 2 at (20,10), the distance is about
		// 22.4, which is under 25, so the result is true.
		for ( int roop = 0; roop < Players.Length; roop++ )
		{
			if ( Players[roop] == null )
				continue;
			//手前にいるのみ判定
			if ( Players[roop].charaIndex > idx )
			{
				//キャラクタ同士の判定
				if ( 25f > Vector2.Distance( Players[roop].transform.localPosition, Players[idx].transform.localPosition ) )
				{
					return true;
				}
			}
		}
		return false;
	}



	public void AddScore( int index, long score )
	{
		Players[index].status.AddExp( score );
	}


	/// <summary>
	/// 仲間キャラのexp保存先に獲得したexpを加算し、各インスタンスのexpを0にする。
	/// </summary>
	public void SaveAddExp()
	{
		// Maps each slot to its saved character id, adds the instance's accumulated exp to the
		// save data, then calls InitExp. CreateExpResultData reads the same values, so calling it
		// before or after this method changes what it reports.
		for ( int charaIndex = 0; charaIndex < Players.Length; charaIndex++ )
		{
			CharaBase charaBase = Players[charaIndex];
			if ( charaBase == null )
				continue;

			int charaId = GameManager.getInstance().charaStatusSaveData.GetPartyCharaId( charaIndex );
			GameManager.getInstance().charaStatusSaveData.Add_player_Exps( charaId, charaBase.status.GetItemAddExp() );
			charaBase.status.InitExp();
		}
	}


	/// <summary>
	/// リザルト画面で使用する経験値データを作成する。
	/// </summary>
	public ExpResultData CreateExpResultData()
	{
		ExpResultData result = new ExpResultData();
		// The arrays are sized by MAX_PARTY_NUM, which startSetting also uses for Players, so
		// indexing by charaIndex stays in range; empty slots leave 0 in all three arrays.
		result.addExps = new long[ SaveLoad.MAX_PARTY_NUM ];
		result.allExps = new long[ SaveLoad.MAX_PARTY_NUM ];
		result.levels = new int[ SaveLoad.MAX_PARTY_NUM ];

		for ( int charaIndex = 0; charaIndex < Players.Length; charaIndex++ )
		{
			CharaBase charaBase = Players[charaIndex];
			if ( charaBase == null )
				continue;

			int charaId = GameManager.getInstance().charaStatusSaveData.GetPartyCharaId( charaIndex );
			result.addExps[ charaIndex ] = charaBase.status.GetItemAddExp();
			result.allExps[ charaIndex ] = GameManager.getInstance().charaStatusSaveData.Get_player_Exps( charaId ); 
			result.levels[ charaIndex ] = GameManager.getInstance().charaStatusSaveData.Get_player_Levels( charaId ); 
		}

		return result;
	}


	/// <summary>
	/// バトルスタート時に各プレイヤーに通知
	/// </summary>
	public void BattleStart()
	{
		foreach ( CharaBase charaBase in Players )
		{
			if ( charaBase == null )
				continue;

			charaBase.BattleStart();
		}

		//オートコルーチンOn
		if( autoMoveCoroutine != null ) StopCoroutine( autoMoveCoroutine );

		autoMoveCoroutine = StartCoroutine( playerManagerAuto.AutoCoroutine() );
	}

	/// <summary>
	/// バトルエンド時に各プレイヤーに通知
	/// </summary>
	public void BattleEnd()
	{
		if (autoMoveCoroutine != null) StopCoroutine(autoMoveCoroutine);

		// Clearing the handle means BattleStart or a second BattleEnd does not try to stop a
		// coroutine that has already been stopped.
		autoMoveCoroutine = null;
	}
}
