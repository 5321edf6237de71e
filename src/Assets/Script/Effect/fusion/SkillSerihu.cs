using UnityEngine;

/// <summary>
/// スキルのセリフエフェクト
///		＠note	リソース
///					Prefab/Effect/Gimmick/SkillSerihu
///		＠note　使用クラス
///					EffectManager
///					AttackSkill
/// </summary>
public class SkillSerihu : EffectMain
{
	/// <summary>
	/// テキストベース
	/// </summary>
	[SerializeField] GameObject textBase;

	/// <summary>
	/// 背景B
	/// </summary>
	[SerializeField] SpriteRenderer centerSprite;

	/// <summary>
	/// 背景R
	/// </summary>
	[SerializeField] SpriteRenderer rightSprite;

	/// <summary>
	/// 表示に使用する文字列3D
	/// </summary>
	TextMesh[] labels;

	/// <summary>
	/// タイマー
	/// </summary>
	float timer;
	
	/// <summary>
	/// 対象
	/// </summary>
	public CharaBase	targetChara	{private set; get;}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake ();
		labels = textBase.transform.GetComponentsInChildren<TextMesh> ();
	}
	
	/// <summary>
	/// エフェクト開始時に呼び出される処理
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		// Parked far off at 5000, 5000 until the first move places it by the target.
		transform.localPosition = new Vector3 (5000, 5000, 0);
		base.OnStart (main);
	}
	
	/// <summary>
	/// メインループ
	/// </summary>
	public override void OnMove()
	{
		base.OnMove ();
		// targetChara must be set through SettingSerihu before the first move.
		Vector3 point = targetChara.GetAnimePointBase();
		//おこったの左（頭あたり に移動させる）
		point.x += 40;
		point.y += 110;
		transform.localPosition = point;
		timer += Time.deltaTime;
		
		//のちに削除
		if (timer >= 2f) {
			InitEffect();
		}
	}

	/// <summary>
	/// 表示用テキスト情報、ターゲット情報を設定
	/// </summary>
	/// <param name="text">テキスト</param>
	/// <param name="chara">キャラクターid</param>
	public void SettingSerihu(CharaBase chara, string text)
	{
		// The width grows only past two characters. A 5-character line gives textSize 3, the right
		// piece at x = 170 and a center scale of 200.
		int textSize = text.Length;

		//セリフの文字数が２以上の場合だけ伸ばして調整
		if (textSize <= 2) {
			textSize = 0;
		} else {
			textSize -= 2;
		}

		// Both sprites are optional, and a missing one is skipped.
		if (rightSprite) {

			Vector3 point = rightSprite.transform.localPosition;
			point.x = 50 + textSize * 40;
			rightSprite.transform.localPosition = point;
		}
			
		if (centerSprite) {
			Vector3 point = centerSprite.transform.localScale;
			point.x = 50 + textSize * 50;
			centerSprite.transform.localScale = point;
		}

		foreach (var lab in labels) {
			lab.text = text;
		}

		targetChara = chara;
		// Resetting timer restarts the 2 s display whenever the text is changed.
		timer = 0;
	}
}
