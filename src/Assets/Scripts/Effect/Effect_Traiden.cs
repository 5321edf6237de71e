using UnityEngine;
using System.Collections;

/// <summary>
/// Reveals three slash objects at 0, 0.2 and 0.55 s, then calls InitEffect 2.5 s after the third,
/// about 3.05 s after start.
/// </summary>
public class Effect_Traiden : EffectMain {
	//1撃目
	[SerializeField] GameObject slash1;
	//2撃目
	[SerializeField] GameObject slash2;
	//3撃目
	[SerializeField] GameObject slash3;

	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart(EffectMain main){
		// Hiding all three first makes each run start blank, since the coroutine only turns them
		// on.
		slash1.gameObject.SetActive( false );
		slash2.gameObject.SetActive( false );
		slash3.gameObject.SetActive( false );
		StartCoroutine( SlashMove() );
		base.OnStart( main );
	}

	/// <summary>
	/// 動き
	/// </summary>
	IEnumerator SlashMove() {
		//1撃目
		slash1.gameObject.SetActive( true );
		yield return new WaitForSeconds( 0.2f );
		//2撃目
		slash2.gameObject.SetActive( true );
		yield return new WaitForSeconds( 0.35f );
		//3撃目
		slash3.gameObject.SetActive( true );
		yield return new WaitForSeconds( 2.5f );
		InitEffect();
	}
}
