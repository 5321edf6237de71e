/*
 * Spawns one or two small explosions at random offsets under a temporary parent, with a sound for
 * each, then a second later destroys the parent and calls InitEffect.
 */
using UnityEngine;
using System.Collections;

public class EffectBom : EffectMain {
	GameObject BaseObj;
	[SerializeField] GameObject BomSmale;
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

	IEnumerator BomMove() {
		// Grouping the explosions under BaseObj lets one Destroy remove all of them.
		BaseObj = new GameObject();
		BaseObj.transform.parent = transform;
		BaseObj.transform.localPosition = Vector3.zero;
		// Integer Random.Range excludes its upper bound, so maxBom is 1 or 2.
		int maxBom = Random.Range( 1, 3 );
		for ( int i = 0; i < maxBom; i++ ) {
			GameObject bom = Instantiate( BomSmale );
			bom.transform.parent = BaseObj.transform;
			bom.transform.localPosition = new Vector3( Random.Range( -100, 100 ), Random.Range( -100, 100 ), -10 + Random.Range( -5, 5 ) );
			SoundManager.main.Play( SoundManager.SOUND_TYPE.bomSmale );
			yield return new WaitForSeconds( Random.Range( 0.1f, 0.25f ) );
		}
		yield return new WaitForSeconds( 1.0f );
		Destroy( BaseObj );
		InitEffect();
	}
}
