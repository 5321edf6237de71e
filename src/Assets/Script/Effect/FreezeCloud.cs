using UnityEngine;

/// <summary>
/// フリーズクラウドエフェクト
/// </summary>
public class FreezeCloud : EffectMain {

	/// <summary>
	/// オリジナル
	/// </summary>
	[SerializeField] ParticleSystem FrostShotOriginal;

	/// <summary>
	/// タイマー
	/// </summary>
	float timer;
	/// <summary>
	/// ヒット用
	/// </summary>
	int hitNum;

	/// <summary>
	/// ギミック開始時に呼ばれる
	/// </summary>
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		SoundManager.main.Play (SoundManager.SOUND_TYPE.Wind);
		// Clear before Play so particles left from a previous run do not show.
		FrostShotOriginal.Clear ();
		FrostShotOriginal.gameObject.SetActive (true);
		FrostShotOriginal.Play (true);
		hitNum = 0;

		damageColor = GameConst.FROST_DAMAGE_COLOR;
	}

	/// <summary>
	/// メインループ
	/// </summary>
	public override void OnMove()
	{
		timer += Time.deltaTime;
		// One hit per second. The tenth hit, about 10 s in, clears the particles and ends the
		// effect.
		if (timer >= 1) {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.frostimpact);
			hitCreate(new Vector3(250, 250, 50), new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.COLD,5,0.1f);
			timer = 0;
			hitNum++;
			if (hitNum >= 10) {
				eraseFrostShotObj ();
				InitEffect ();
			}
		}
	}


	/// <summary>
	/// Erases the frost shot object.
	/// </summary>
	void eraseFrostShotObj()
	{
		FrostShotOriginal.Clear ();
		FrostShotOriginal.gameObject.SetActive (false);
	}
}
