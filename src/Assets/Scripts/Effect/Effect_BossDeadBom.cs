/*
 * Plays a boss death sequence: five small explosions at random offsets half a second apart, then
 * one large one at the centre, and five seconds later destroys them all and calls InitEffect.
 */
using UnityEngine;
using System.Collections;

public class Effect_BossDeadBom : EffectMain {
	GameObject BaseObj;
	[SerializeField] GameObject BomSmale;
	[SerializeField] GameObject BossDeadBom;
	float timer;
	public override void OnAwake(){
		base.OnAwake();
	}

	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart(EffectMain main){
		base.OnStart(main);
		timer = 0;
		StartCoroutine( BomMove() );
	}

	/// <summary>
	/// Total run time from OnStart is 5 × 0.5 + 5 = 7.5 seconds.
	/// </summary>
	public IEnumerator BomMove() {
		BaseObj = new GameObject();
		BaseObj.transform.parent = transform;
		BaseObj.transform.localPosition = Vector3.zero;
		int maxBom = 5;
		for ( int i = 0; i < maxBom; i++ ) {
			GameObject bom = Instantiate( BomSmale );
			bom.transform.parent = BaseObj.transform;
			// Integer Random.Range gives x and y from -150 to 149 and z from -15 to -6.
			bom.transform.localPosition = new Vector3( Random.Range( -150, 150 ), Random.Range( -150, 150 ), -10 + Random.Range( -5, 5 ) );
			SoundManager.main.Play( SoundManager.SOUND_TYPE.bomSmale );
			yield return new WaitForSeconds( 0.5f );
		}
		GameObject bomBig = Instantiate( BossDeadBom );
		bomBig.transform.parent = BaseObj.transform;
		bomBig.transform.localPosition = new Vector3( 0, 0, -10 + Random.Range( -5, 5 ) );
		SoundManager.main.Play( SoundManager.SOUND_TYPE.bomBig );
		yield return new WaitForSeconds( 5.0f );
		Destroy( BaseObj );
		InitEffect();
	}
}
