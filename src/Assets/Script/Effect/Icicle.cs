/*
 * Shows the icicle particles and runs a coroutine. After 0.1 s it makes 25 cold hits 0.05 s apart,
 * then a FrostBirst of size 360 and power 4 at its own position. One second later it hides and
 * clears the particles and calls InitEffect.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 氷柱落下のエフェクト
/// </summary>
public class Icicle : EffectMain {

	/// <summary>
	/// 氷柱のエフェクト
	/// </summary>
	[SerializeField] ParticleSystem IcileEffect;

	/// <summary>
	/// メイン初期化処理
	/// </summary>
	public override void OnAwake()
	{
		base.OnAwake();
	}

	/// <summary>
	/// エフェクト開始時に呼び出される処理
	/// </summary>
	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		IcileEffect.gameObject.SetActive (true);
		IcileEffect.Play (true);
		StartCoroutine (EffectMove ());
	}

	/// <summary>
	/// エフェクトループ処理
	/// </summary>
	IEnumerator EffectMove()
	{
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < 25; ++i) {
			bool dead=false;
			// i % 3 == 0 flags hits 0, 3 and so on up to 24, so 9 of the 25 hits pass true.
			if(i%3==0)
			{
				dead = true;
			}
			hitCreate(new Vector3(125, 250, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.25f, dead, EnemyStatus.DEAD_TYPE.COLD,3,0.2f);
			yield return new WaitForSeconds (0.05f);
		}
		var obj = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.FrostBirst).GetComponent<FrostBirst> ();
		obj.birstSetting (this.transform.localPosition, this, 360, 4);
		yield return new WaitForSeconds (1);
		IcileEffect.gameObject.SetActive (false);
		IcileEffect.Clear ();
		InitEffect ();
	}
}
