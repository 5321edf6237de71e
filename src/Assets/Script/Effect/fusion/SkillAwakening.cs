using UnityEngine;


/// <summary>
/// スキル覚醒テキストエフェクトクラス
/// </summary>
public class SkillAwakening : EffectMain
{
	/// <summary>
	/// テキストベース
	/// </summary>
	[SerializeField] GameObject textBase;

	/// <summary>
	/// 表示に使用する文字列3D
	/// </summary>
	TextMesh[] labels;

	/// <summary>
	/// タイマー
	/// </summary>
	float timer;

	/// <summary>
	/// 初期化処理
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake ();
		// The labels are collected once on awake. SettingSerihu colors and fills all of them the
		// same way.
		labels = textBase.transform.GetComponentsInChildren<TextMesh> ();
	}
	
	/// <summary>
	/// エフェクト開始時に呼び出される処理
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		timer = 0;

		// Pops in from zero scale over 0.5 s with an overshoot from easeOutBack.
		transform.localScale = new Vector3 (0, 0, 1);
		iTween.ScaleTo (this.gameObject, iTween.Hash (
									"x", 1
									, "y", 1
									, "time", 0.5f
									, "easeType", iTween.EaseType.easeOutBack));

		Vector3 point = transform.localPosition;
		// z is lowered by 300 from the position the effect had at start.
		point.z -= 300;
		transform.localPosition = point;
	}
	
	/// <summary>
	/// メインループ
	/// </summary>
	public override void OnMove()
	{
		// The effect ends 1 s after start.
		base.OnMove ();
		timer += Time.deltaTime; 
		
		//のちに削除
		if (timer >= 1) {
			InitEffect();
		}
	}

	/// <summary>
	/// 表示用テキスト情報、ターゲット情報を設定
	/// </summary>
	/// <param name="text">テキスト</param>
	public void SettingSerihu(string text , bool red)
	{
		foreach (var lab in labels) {
			if(red == true)
			{
				lab.color = new Color(1,0,0,1);
			}
			else
			{
			lab.color = new Color(0, 0, 0, 1);
			}
			lab.text = text;
		}
	}
}
