using UnityEngine;

public class Effect_Normal : EffectMain {
	//斬撃の種類（横用）
	public enum SLASH_TYPE {
		L_DOWN,			//横に下り斬り
		L_UPPER,		//横に上り斬り
	}
	//アニメーション
	[SerializeField] tk2dSpriteAnimator anime;
	//パーティクル
	[SerializeField] ParticleSystem particleObj;
	//タイマー
	float timer;
	//斬撃の種類
	SLASH_TYPE  slashEffect;
	//消す時間
	public float maxTimer = 0.6f;

	/// <summary>
	/// 出現時の処理
	/// </summary>
	/// <param name="main">親</param>
	public override void OnStart(EffectMain main) {
		if ( anime != null ) {
			anime.Play();
		}
		if ( particleObj != null ) {
			particleObj.Play( true );
		}
		base.OnStart(main);
	}

	/// <summary>
	/// 動きの処理
	/// </summary>
	public override void OnMove() {
		timer += Time.deltaTime;
		//アニメーションが終わったら削除
		if (timer >= maxTimer) {
			if ( particleObj != null ) {
				particleObj.Clear();
			}
			// OnStart never resets the timer, so clearing it here lets a reused instance count
			// from zero again.
			timer = 0;
			InitEffect();
		}
	}
}
