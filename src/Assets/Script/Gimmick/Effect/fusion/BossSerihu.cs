using UnityEngine;

/// <summary>
/// ボスエフェクト：ボスのセリフ
///		＠note	リソース
///					Prefab/Effect/Gimmick/BossSerihu
///		＠note　使用クラス
///					EffectManager
/// </summary>
public class BossSerihu : EffectMain
{
	/// <summary>
	/// テキスベース
	/// </summary>
	[SerializeField] GameObject textBase;

	/// <summary>
	/// 表示に使用する文字列3D
	/// </summary>
	TextMesh[] labels;

	/// <summary>
	/// 使用しているセリフ
	/// </summary>
	string nowSerihu = string.Empty;

	/// <summary>
	/// 元データセリフ
	/// </summary>
	string baseSerihu = string.Empty;

	/// <summary>
	/// タイマー
	/// </summary>
	float timer;
	/// <summary>
	/// 文字列の位置
	/// </summary>
	int textIndex;

	/// <summary>
	/// シーン番号
	/// </summary>
	int scene;

	/// <summary>
	/// セリフ増加のタイマー
	/// </summary>
	public const float SERIFU_TIMER = 0.1f;

	/// <summary>
	/// セリフ削除のタイマー
	/// </summary>
	public const float SERIFU_DELETE_TIMER = 3f;	

	/// <summary>
	/// 初期化処理
	/// </summary>
	public override void OnAwake()
	{
		// The labels are collected once on awake, and every update writes all of them.
		base.OnAwake ();
		labels = textBase.transform.GetComponentsInChildren<TextMesh> ();
	}

	/// <summary>
	/// エフェクト開始時に呼び出される処理
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		UpdateText (string.Empty);
		transform.localPosition = new Vector3 (5000, 5000, 0);
		base.OnStart (main);
	}

	/// <summary>
	/// メインループ
	/// </summary>
	public override void OnMove()
	{
		base.OnMove ();
		// In scene 1 the full line stays up for 3 s, then the effect ends.
		timer += Time.deltaTime; 

		//セリフ表示終了後、しばらくしてから終了させる
		if (scene == 1) {
			if (timer >= SERIFU_DELETE_TIMER) {
				InitEffect ();
			}
			return;
		}

		//文字追加：一定秒ごと
		if (timer >= SERIFU_TIMER) {
			//文字切り出し
			nowSerihu = baseSerihu.Substring(0, textIndex);
			
			// textIndex is raised after cutting, so the first tick shows nothing. A 4-character
			// line takes 5 ticks (0.5 s) to reach full length and enter scene 1.
			textIndex++;
			//セリフ終了
			if (textIndex > baseSerihu.Length) {
				scene = 1;
			}
			UpdateText(nowSerihu);
			// The sound plays on every tick, including the first empty one.
			SoundManager.main.Play(SoundManager.SOUND_TYPE.comment, false, 0.5f);
			timer = 0;
		}
	}

	/// <summary>
	/// テキスト更新
	/// </summary>
	/// <param name="text">テキスト</param>
	private void UpdateText(string text)
	{
		foreach (var lab in labels) {
			lab.text = nowSerihu;
		}
	}

	/// <summary>
	/// 表示用テキスト情報、ターゲット情報を設定
	/// </summary>
	/// <param name="text">テキスト</param>
	public void SettingSerihu(string text)
	{
		// Resets all progress, so calling this mid-line restarts the typing from the first
		// character.
		nowSerihu = string.Empty;
		baseSerihu = text;
		timer = 0;
		textIndex = 0;
		scene = 0;
		UpdateText(string.Empty);
	}
}
