/*
 * Shows a random encouragement line for the current game scene and re-rolls it about every ten
 * seconds. OnMove counts UpdateTimer down each frame. When the timer reaches zero,
 * SettingRandomText picks a line and passes it to SettingCommentary. That override resets the
 * timer to 10 and lets the base window type the text out.
 */
using UnityEngine;

//ランダムでダンジョン攻略についての励ましメッセがでる
public class HelpCommentarMove : CommentaryWindow {

	private float		UpdateTimer = 0.0f;


	string[] _homeMsgs = new string [] {
		"お金でスキルを強化！戦闘力アップ！",
		"1時間1回民家ガチャがひけるぜ！戦闘力アップ！",
		"オーブで城ガチャひけるぜ！戦闘力超アップ！",
		"どうぐはそうびしなくてもこうかあるぜ！",
		"スキル書でスキルを覚えておきな。戦闘力アップ！",
		"育成クエストでスキルを集めな。スキル覚醒！",
		"ノーマルクエストでどうぐを集めな。戦闘力アップ！",
		"ボスはいい物を持ってるぜぇ。ぶったおして奪え！",
		"初クエストクリアでオーブゲット！ひゃっは！",
		"1日1回ランキング報酬ゲット！他のゆうしゃを出し抜け！",
		"勝てないならクエストLvリセット！敵が雑魚になるぜ！",
		"ニワトリをタップするとオーブがもらえるぜ！",
		"Lvが上がればスキルの最大Lvも上がるぜ",
		"スキルを覚醒させて覚醒スキル習得！",
		"防御ダウンで上昇するダメージは最大2倍！",
		"攻撃ダウンで減らせるダメージは最小3分の2！",
	};

	string[] _battleMsgs = new string[] {
		"敵をタップしたらその敵を殴るぜ！ぶったおせ！",
		"剣マークの敵は攻撃してくる！その前にやれ！",
		"奥義は下にあるボタンで発動できるぜ！",
		"HP0で負けだ！ボスを倒したら勝利だぜ！",
		"ある程度自動で殴るから連打する必要はないぜ！",
		"敵が集まってるところを殴るといいかもな",
		"箱をぶっ壊すと金がたんまりだ！",
		"左下のボタンを押せばオートモードになるぜ",
		"右下のボタンを押せば倍速になるぜ",
		"[マニュアル]ボタンを押すことで[オート]にできるぜ",
		"オート中は奥義を勝手に撃つぜ",
		"オート中はリザルトも勝手に進むぜ",
		"右下▲3つのボタンでゲーム速度を上げれるぜ",
		"ドラム缶は雷でも起爆できるぜ！",
	};

	string[] _bossMsgs = 	new string[] {
		"弱点を狙え！5倍の大ダメージを与えるぜ！",
		"ボスはレアなどうぐを落とすぜ！ぶちのめせ！",
		};

	public enum Tutorial_Scene
	{
		Gacha,	//ガチャ前
		Chara,	//キャラでLvとスキルアップ
		Quest,	//クエスト案なーい
		BattleAttack,	//戦闘中ずっと
		BattleAttackAuto,	//戦闘オート中
		BattleSpecial,	//奥義取得
		BattleSpecialEnd,	//奥議発動中
		BattleVictory,	//リザルト画面
		Ranking,	//ランキングボタン表示中
		Boss,		//ボス戦闘
		BossEnd,	//ボス戦リザルト画面
		Free		//チュートリアルが終わったらフリー
	};

	protected override void FirstSetting ()
	{
		base.FirstSetting ();
		SettingCommentary(string.Empty,string.Empty);
		// Runs after the overridden SettingCommentary has already set the timer to 10, so the
		// first tip appears after about one second instead.
		UpdateTimer = 1.0f;
	}


	protected override void OnMove ()
	{
		base.OnMove ();
		UpdateTimer -= Time.deltaTime;
		if (UpdateTimer <= 0.0f) {
			//ランダムでゲームメッセを
			SettingRandomText();
		}
	}

	public void UpdateComment()
	{
	}

	public override void SettingCommentary(string title, string text) {
		base.SettingCommentary(title,text);
		UpdateTimer = 10.0f;
	}


	void SettingRandomText()
	{
		GameManager.GAME_SCENE scene = GameManager.getInstance().getScene();
		string randomMsg = string.Empty;
		//宿のシーン
		switch (scene) {
		case GameManager.GAME_SCENE.STAGE_SELECT:
			//ランダムでクエスト案内でやんす
			if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME)) {
				// Returns without calling SettingCommentary, so the timer stays at or below zero
				// and the check repeats on the next frame.
				return;
			}

			// Random.Range with ints excludes the upper bound, so the index always falls inside
			// the array.
			randomMsg = _homeMsgs[Random.Range(0,_homeMsgs.Length)];
			break;
		case GameManager.GAME_SCENE.BATTLE_SCENE:
			randomMsg = _battleMsgs[Random.Range(0,_battleMsgs.Length)];
			break;
		case GameManager.GAME_SCENE.BOSS_SCENE:
			randomMsg = _bossMsgs[Random.Range(0,_bossMsgs.Length)];
			break;
		default:
			randomMsg = string.Empty;
			break;
		}
		// The base window prepends its own tag as well, giving two bracketed tags in a row that
		// the typewriter skips without showing.
		SettingCommentary(string.Empty,"[ffffff]" + randomMsg);
	}

}
