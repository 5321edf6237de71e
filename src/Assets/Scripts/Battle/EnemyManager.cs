/*
 * Scene singleton, set in Awake, that spawns, pools and targets enemies. StartStageEnemy clears
 * the field, resets the kill counter in EnemyManager_Count to ENEMY_NUM and spawns FIRST_ENEMY at
 * once. In battle or boss scenes, Update then waits a random 1.5 to 3 s before spawning another
 * normal enemy, up to MAX_ENEMY alive. In a battle scene, once the counter reaches zero, it spawns
 * the stage leader once instead. Finished enemies stay in enemyList and are reused. Targeting
 * picks the nearest valid enemy, including boss parts during a boss battle, and hands it to the
 * characters. EnemyAllDelete and EnemyClear stop further spawns.
 */
using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// 通常の敵を出して管理する
/// ステージの魔物をランダムに出し、決まった数を倒すとステージのリーダー (NORMAL_BOSS) が出る
/// </summary>
//===============================================================
public class EnemyManager : MonoBehaviour
{
	public EnemyWeapon GetEnemeyWeaponManager = new EnemyWeapon();

	static EnemyManager main;

	[SerializeField]
	EnemyMove enemyOriginal;
	[SerializeField]
	EnemyLeader leaderOriginal;
	//ターゲットの敵の上に出る矢印
	[SerializeField]
	GameObject EnemyTarget;

	//同時に出る通常の敵の数
	const int MAX_ENEMY = 5;
	//バトル開始時に出る数
	const int FIRST_ENEMY = 3;
	const float CREATE_TIME_MIN = 1.5f;
	const float CREATE_TIME_MAX = 3f;
	//倒したら次が出るまでの時間
	const float DEAD_CREATE_TIME = 0.5f;
	//リーダーが出るまでに倒す数
	const int ENEMY_NUM = 8;
	/// <summary>
	/// The leader is created with strength 5 and size 1.3, against 1 and 1 for normal enemies.
	/// </summary>
	const float LEADER_STRONG = 5f;
	const float LEADER_SIZE = 1.3f;

	//敵の基本HP
	const long BASE_LIFE = 300;
	const long LEVEL_LIFE = 100;

	List<EnemyMove> enemyList = new List<EnemyMove>();
	StageDataBase stageData;
	EnemyMove nearEnemy;
	bool isStageStart;
	bool notCreateFlag;
	bool isLeaderCreate;
	int liveNum;
	int enemyId;
	float createTimer;

	void Awake()
	{
		main = this;
	}

	public static EnemyManager getInstance()
	{
		return main;
	}

	/// <summary>
	/// ステージLv (種類ごとの値) の敵の基本HP
	/// </summary>
	public static long GetBaseLife(int stageLevelTypeVal)
	{
		// A stageLevelTypeVal of 3 gives 300 + 300 = 600.
		return BASE_LIFE + LEVEL_LIFE * stageLevelTypeVal;
	}

	/// <summary>
	/// ステージの種類で増えるHP (育成 1.5倍、リベンジ 2倍)
	/// </summary>
	public static long AddLifeStageVal(StageDataBase stage, long life)
	{
		switch (stage.rank)
		{
		case StageDataBase.STAGE_RANK.RANDOM:
			// 600 becomes 900 here; RAID doubles it to 1200, and other ranks keep 600.
			return life + life / 2;
		case StageDataBase.STAGE_RANK.RAID:
			return life * 2;
		}
		return life;
	}

	void Update()
	{
		if (!isStageStart || notCreateFlag)
		{
			return;
		}
		GameManager.GAME_SCENE scene = GameManager.getInstance().getScene();
		if (scene != GameManager.GAME_SCENE.BATTLE_SCENE && scene != GameManager.GAME_SCENE.BOSS_SCENE)
		{
			return;
		}
		createTimer -= Time.deltaTime;
		if (createTimer > 0)
		{
			return;
		}
		// A new random wait is drawn on every spawn attempt, even when nothing spawns because the
		// field is full.
		createTimer = Random.Range(CREATE_TIME_MIN, CREATE_TIME_MAX);

		//決まった数を倒したらリーダー
		if (scene == GameManager.GAME_SCENE.BATTLE_SCENE && !isLeaderCreate && EnemyManager_Count.main.GetCount() <= 0
			&& stageData.leader != EnemyStatus.ENEMY_TYPE.NONE)
		{
			isLeaderCreate = true;
			CreateEnemy(leaderOriginal, stageData.leader, LEADER_STRONG, LEADER_SIZE, EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS);
			// The leader takes this tick, so no normal enemy spawns alongside it.
			return;
		}
		CreateNormalEnemy();
	}

	/// <summary>
	/// ステージの敵を始める
	/// </summary>
	public void StartStageEnemy(StageDataBase stage)
	{
		EnemyClear();
		stageData = stage;
		EnemyCountInit();
		isStageStart = true;
		notCreateFlag = false;
		// The first spawn after the opening group always waits the minimum.
		createTimer = CREATE_TIME_MIN;
		for (int i = 0; i < FIRST_ENEMY; i++)
		{
			CreateNormalEnemy();
		}
	}

	void CreateNormalEnemy()
	{
		// A stage with an empty enemy list, like a boss stage, never gets normal enemies.
		if (liveNum >= MAX_ENEMY || stageData.enemyList.Count == 0)
		{
			return;
		}
		EnemyStatus.ENEMY_TYPE type = stageData.enemyList[Random.Range(0, stageData.enemyList.Count)];
		CreateEnemy(enemyOriginal, type, 1f, 1f, EnemyStatus.ENEMY_CONDITION.NORMAL);
		// Only normal enemies count toward MAX_ENEMY; the leader does not.
		liveNum++;
	}

	EnemyMove CreateEnemy(EnemyMove original, EnemyStatus.ENEMY_TYPE type, float strong, float size, EnemyStatus.ENEMY_CONDITION condition)
	{
		// Reuses an inactive instance of the exact same runtime type, so leaders and normal
		// enemies are pooled apart.
		EnemyMove enemy = enemyList.Find(x => !x.gameObject.activeSelf && x.GetType() == original.GetType());
		if (enemy == null)
		{
			enemy = Instantiate(original);
			enemy.transform.parent = transform;
			enemyList.Add(enemy);
		}
		enemy.SetEnemyManager(this);
		enemy.CreateData(type, strong, size, condition);
		// The id rises on every spawn and is not reset between stages here.
		enemyId++;
		enemy.setId(enemyId);
		return enemy;
	}

	//ねらえる敵 (出てきたばかりや画面の外、倒れた敵はだめ)
	bool IsTargetOk(EnemyMove enemy)
	{
		return enemy.gameObject.activeSelf && !enemy.getDead() && !enemy.Status.IsHiding && !enemy.EnemyOutSide();
	}

	EnemyMove SearchNearEnemy(Vector3 point, float distance)
	{
		//ボス戦はボスの部位もねらえる
		List<EnemyMove> list = enemyList;
		if (BossManager.getInstance().getBossBattleNow())
		{
			list = new List<EnemyMove>(enemyList);
			list.AddRange(BossManager.getInstance().getBossEnemyList());
		}
		EnemyMove near = null;
		// The limit starts at distance. Using <= lets a later enemy at an equal distance win.
		float nearDistance = distance;
		foreach (EnemyMove enemy in list)
		{
			if (!IsTargetOk(enemy))
			{
				continue;
			}
			float dis = Vector2.Distance(point, enemy.transform.position);
			if (dis <= nearDistance)
			{
				nearDistance = dis;
				near = enemy;
			}
		}
		return near;
	}

	/// <summary>
	/// point に一番近い敵を探す (getEnemyNear で取る)
	/// </summary>
	public void AttackTargetEnemys(Vector3 point)
	{
		// Accepts any valid enemy at any range, but neither moves the arrow nor sets character
		// targets.
		nearEnemy = SearchNearEnemy(point, float.MaxValue);
	}

	/// <summary>
	/// point から distance 以内で一番近い敵を、index 番目のキャラ (-1 = 全員) のターゲットにする
	/// </summary>
	public void AttackTargetEnemys(Vector3 point, int index, float distance)
	{
		nearEnemy = SearchNearEnemy(point, distance);
		if (nearEnemy == null)
		{
			return;
		}
		// The arrow is made a child of the target so it follows it, 80 units above.
		EnemyTarget.transform.parent = nearEnemy.transform;
		EnemyTarget.transform.localPosition = new Vector3(0f, 80f, 0f);
		EnemyTarget.SetActive(true);
		foreach (CharaBase chara in PlayerManager.GetInstance().getPlayers())
		{
			// An index of -1 retargets every character; otherwise only the one with that
			// charaIndex.
			if (chara != null && (index == -1 || chara.charaIndex == index))
			{
				chara.SetAttackEnemy(nearEnemy);
			}
		}
	}

	public EnemyMove getEnemyNear()
	{
		// A target that has since died, hidden or left the screen is dropped here on read.
		if (nearEnemy != null && !IsTargetOk(nearEnemy))
		{
			nearEnemy = null;
		}
		return nearEnemy;
	}

	//敵が倒れた (ボスの部位も)
	public void DeadEnemy()
	{
		UI_Battle.main.UpdateTopMsg();
	}

	//通常の敵が倒れたので次を早めに出す
	public void DelCrateTimer()
	{
		liveNum--;
		// A wait of 2.2 s drops to 0.5 s; a wait already at 0.3 s stays.
		if (createTimer > DEAD_CREATE_TIME)
		{
			createTimer = DEAD_CREATE_TIME;
		}
	}

	/// <summary>
	/// リーダーが出るまでに倒す数を戻す
	/// </summary>
	public void EnemyCountInit()
	{
		EnemyManager_Count.main.SetCount(ENEMY_NUM);
		isLeaderCreate = false;
	}

	/// <summary>
	/// 残っている敵を消して、もう出さない (リーダー・ボスを倒したとき)
	/// </summary>
	public void EnemyAllDelete()
	{
		// Spawning stops, but isStageStart stays true.
		notCreateFlag = true;
		foreach (EnemyMove enemy in enemyList)
		{
			// Enemies already dead are left to finish on their own.
			if (enemy.gameObject.activeSelf && !enemy.getDead())
			{
				enemy.setErase();
			}
		}
		liveNum = 0;
		// Puts the arrow back under the manager and hides it, so it isn't left attached to an
		// erased enemy.
		returnTargetArrow();
	}

	/// <summary>
	/// 敵をすべて消して止める (ゲームオーバー・町に戻る)
	/// </summary>
	public void EnemyClear()
	{
		// Unlike EnemyAllDelete, this erases dead enemies too and clears the current target.
		isStageStart = false;
		foreach (EnemyMove enemy in enemyList)
		{
			if (enemy.gameObject.activeSelf)
			{
				enemy.setErase();
			}
		}
		liveNum = 0;
		nearEnemy = null;
		returnTargetArrow();
	}

	public void SetNotCreateFlag(bool flag)
	{
		notCreateFlag = flag;
	}

	public void returnTargetArrow()
	{
		EnemyTarget.transform.parent = transform;
		EnemyTarget.SetActive(false);
	}
}
