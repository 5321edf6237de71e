/*
 * Drives the battle screen from calls made by battle code. OnStart wires the auto and speed
 * buttons, SettingBattle rebuilds the per-character special-skill buttons and resets the
 * battle-only displays, and the SettingMaxLife and UpdateLifePoint pairs keep the party and enemy
 * gauges in step. Move runs each frame to update the skill buttons, count down the red damage
 * flash and hide the touch prompt once the battle timer starts. The static main refers to the most
 * recently started instance.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// バトル画面: パーティーのHP (タイマー)、リーダー・ボスのHP、ステージと残りの敵
/// 下にキャラごとの奥義ボタン (UI_Battle_CharaStatus)、オートと速さのボタン
/// </summary>
//===============================================================
public class UI_Battle : UIBase
{
	public static UI_Battle main;

	//パーティーのHP
	[SerializeField]
	UISprite playerLifeGage;
	[SerializeField]
	UILabel playerLifeLabel;
	[SerializeField]
	UILabel playerNameLabel;
	[SerializeField]
	UISprite playerIcon;
	//攻撃されたときに赤くなる
	[SerializeField]
	GameObject timeDamageObj;

	//リーダー・ボスのHP
	[SerializeField]
	GameObject enemyLifeObj;
	[SerializeField]
	UISprite enemyLifeGage;
	[SerializeField]
	UILabel enemyLifeLabel;
	[SerializeField]
	UILabel enemyNameLabel;
	[SerializeField]
	UISprite enemyIcon;

	//ステージ名と残りの敵
	[SerializeField]
	UILabel topMsgLabel;
	//「敵をタッチ！」(タイマーが動くまで)
	[SerializeField]
	GameObject touchMsgObj;
	//スピードクリア
	[SerializeField]
	GameObject fastBonusObj;

	[SerializeField]
	UIButton autoButton;
	[SerializeField]
	UILabel autoLabel;
	[SerializeField]
	UIButton speedButton;
	[SerializeField]
	UILabel speedLabel;

	//キャラごとの奥義ボタン (元) と並べる場所
	[SerializeField]
	ViewLabels originalPlayerSpecialSkill;
	[SerializeField]
	Transform playerBase;

	//赤くなっている時間
	const float TIME_DAMAGE_TIME = 0.5f;
	//バトルの速さ (1 → 2 → 3 → 1)
	const float MAX_BATTLE_SPEED = 3f;

	UI_Battle_CharaStatus charaStatus;
	float playerMaxLife;
	float enemyMaxLife;
	float timeDamageTimer;

	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);
		type = UIEnum.UI_TYPE.UI_BATTLE;
		main = this;

		autoButton.onClick.Clear();
		autoButton.onClick.Add(new EventDelegate(() =>
		{
			// Toggles the saved auto flag, then redraws both labels from the saved values.
			SaveLoad.MySystemData.SetGameAuto(!SaveLoad.MySystemData.GetGameAuto());
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			UpdateButtonLabel();
		}));
		speedButton.onClick.Clear();
		speedButton.onClick.Add(new EventDelegate(() =>
		{
			// Cycles the saved speed: 1 goes to 2, 2 goes to 3, and 3 + 1 exceeds
			// MAX_BATTLE_SPEED, so it wraps back to 1.
			float speed = SaveLoad.MySystemData.GetBattleSpeed() + 1f;
			if (speed > MAX_BATTLE_SPEED)
			{
				speed = 1f;
			}
			SaveLoad.MySystemData.SetBattleSpeed(speed);
			Library.UpdateBattleTimeSpeed();
			SoundManager.main.Play(SoundManager.SOUND_TYPE.Speed);
			UpdateButtonLabel();
		}));
	}

	/// <summary>
	/// バトルの始まり: パーティーの奥義ボタンを作り直す
	/// </summary>
	public void SettingBattle()
	{
		foreach (Transform child in playerBase.GetComponentsInChildren<Transform>())
		{
			// GetComponentsInChildren also returns playerBase itself and deeper descendants, so
			// this check limits destruction to direct children.
			if (child != playerBase && child.parent == playerBase)
			{
				Destroy(child.gameObject);
			}
		}
		charaStatus = new UI_Battle_CharaStatus(this, originalPlayerSpecialSkill, playerBase);
		charaStatus.CreatePlayerData();
		PlayerManager playerManager = PlayerManager.GetInstance();
		// Slots with no player are skipped; each filled slot gets its icon set and upDateSpecial
		// called.
		for (int i = 0; i < SaveLoad.MAX_PARTY_NUM; i++)
		{
			CharaBase chara = playerManager.GetPlayer(i);
			if (chara == null)
			{
				continue;
			}
			charaStatus.SetPlayerName(i, chara.skillFixingStatus.charaIcon);
			playerManager.upDateSpecial(i);
		}

		enemyLifeObj.SetActive(false);
		fastBonusObj.SetActive(false);
		timeDamageObj.SetActive(false);
		TouchInit();
		UpdateButtonLabel();
	}

	public override void Move()
	{
		base.Move();
		if (charaStatus != null)
		{
			charaStatus.UpdateMove();
		}
		// Counts down the timer set by SetTimeDamageDisplay and hides the red overlay when it
		// reaches zero, 0.5 s after the last call with true.
		if (timeDamageTimer > 0)
		{
			timeDamageTimer -= Time.deltaTime;
			if (timeDamageTimer <= 0)
			{
				timeDamageObj.SetActive(false);
			}
		}
		if (touchMsgObj.activeSelf && GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer())
		{
			touchMsgObj.SetActive(false);
		}
	}

	/// <summary>
	/// 勝利: バトル中だけの表示を閉じる
	/// </summary>
	public void CloseBattleDialog()
	{
		touchMsgObj.SetActive(false);
		enemyLifeObj.SetActive(false);
		timeDamageObj.SetActive(false);
		timeDamageTimer = 0;
	}

	//スピードクリアの表示
	public void FastBonusDisp(bool flag)
	{
		fastBonusObj.SetActive(flag);
	}

	//攻撃された (true) ときだけ赤くなる
	public void SetTimeDamageDisplay(bool flag)
	{
		timeDamageObj.SetActive(flag);
		// Each damaging call restarts the full 0.5 s; false hides the overlay at once and stops
		// the countdown.
		timeDamageTimer = flag ? TIME_DAMAGE_TIME : 0;
	}

	//リーダーのHP
	public void SettingMaxLife(long life, string name, string icon)
	{
		// Forwards with player set to false, so this overload always sets the enemy side.
		SettingMaxLife(life, name, icon, false);
	}

	/// <summary>
	/// HPの最大と名前・アイコン。player ならパーティー、でなければリーダー・ボス
	/// </summary>
	public void SettingMaxLife(float life, string name, string icon, bool player)
	{
		if (player)
		{
			playerMaxLife = life;
			playerNameLabel.text = name;
			playerIcon.spriteName = icon;
			return;
		}
		enemyMaxLife = life;
		enemyLifeObj.SetActive(true);
		enemyNameLabel.text = name;
		enemyIcon.spriteName = icon;
	}

	//リーダーのHP
	public void UpdateLifePoint(long life, bool player)
	{
		// Forwards with isDamage set to false, so no red flash is shown.
		UpdateLifePoint(life, player, false);
	}

	/// <summary>
	/// 今のHP。isDamage なら赤くする
	/// </summary>
	public void UpdateLifePoint(float life, bool player, bool isDamage)
	{
		if (player)
		{
			// A maximum of zero gives an empty gauge instead of a division by zero.
			playerLifeGage.fillAmount = playerMaxLife > 0 ? life / playerMaxLife : 0;
			// The party label rounds up, so 12.1 of 20 shows "HP 13/20"; the enemy label below
			// truncates instead.
			playerLifeLabel.text = "HP " + (int)System.Math.Ceiling(life) + "/" + (int)System.Math.Ceiling(playerMaxLife);
		}
		else
		{
			enemyLifeGage.fillAmount = enemyMaxLife > 0 ? life / enemyMaxLife : 0;
			enemyLifeLabel.text = (long)life + "/" + (long)enemyMaxLife;
		}
		if (isDamage)
		{
			SetTimeDamageDisplay(true);
		}
	}

	//タイマーが動くまで「敵をタッチ！」
	public void TouchInit()
	{
		touchMsgObj.SetActive(true);
	}

	/// <summary>
	/// ステージ名とLv、リーダーまでの残りの敵
	/// </summary>
	public void UpdateTopMsg()
	{
		StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
		string msg = stage.stageName + " Lv" + GameManager.getInstance().stageDataSaveLoad.GetNowStageLevel();
		if (stage.leader != EnemyStatus.ENEMY_TYPE.NONE)
		{
			int count = EnemyManager_Count.main.GetCount();
			// A positive count shows how many enemies remain before the leader, and zero or less
			// announces the leader; stages without a leader show only the name and level.
			msg += count > 0 ? "\nリーダーまであと" + count + "体" : "\nリーダー出現！";
		}
		topMsgLabel.text = msg;
	}

	void UpdateButtonLabel()
	{
		autoLabel.text = SaveLoad.MySystemData.GetGameAuto() ? "オート" : "マニュアル";
		// One triangle per speed step, so speed 3 shows three.
		speedLabel.text = new string('▲', (int)SaveLoad.MySystemData.GetBattleSpeed());
	}
}
