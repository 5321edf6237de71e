/*
 * Grows the meteor in over 0.4 s and throws it along an arc. It then waits for a collider whose
 * HitMain has DeadType HOT, which sets off a large explosion. The scene field orders the steps: 0
 * launches the arc after 0.5 s, 1 lands it with a small hit after the 0.5 s flight, 2 accepts
 * triggers for up to 15 s, and 3 calls InitEffect 0.1 s after the explosion or the timeout.
 */
using UnityEngine;

/// <summary>
/// ドラム隕石投下エフェクト
///		＠note	リソース
///					Prefab/Effect/Gimmick/DoramuThrown
///		＠note　使用クラス
///					EffectManager
/// </summary>
public class DoramuThrown : EffectMain
{
	/// <summary>
	/// シーン
	/// </summary>
	int scene;

	/// <summary>
	/// タイマー
	/// </summary>
	float timer;

	/// <summary>
	/// ヒット確認用
	/// </summary>
	float hitCheckTimer;

	/// <summary>
	/// 初回呼び出し
	/// </summary>
	public override void OnFirstMove()
	{
		base.OnFirstMove ();
		scene = 0;
		timer = 0;
		transform.localScale = new Vector3 (0, 0, 1);
		iTween.ScaleTo (this.gameObject, iTween.Hash (
									"x", 1
									, "y", 1
									, "time", 0.4f));
	}

	
	/// <summary>
	/// メインループ処理
	/// </summary>
	public override void OnMove()
	{
		base.OnMove ();
		timer += Time.deltaTime;

		switch (scene)
		{
			//上に上がる
		case 0:
			if(timer>=0.5f)
			{
				scene++;
				timer = 0;
				Vector3[] pos = new Vector3[2];

				float X = UnityEngine.Random.Range(225, 400); //隕石の目安の出現位置
				float Y = UnityEngine.Random.Range(-200, 200);//隕石の目安の出現位置

				float maxhigh = 100f;//隕石の落ちるべき初期位置

				// Raising the midpoint by a positive Y keeps it 100 above the landing point. For
				// example, X 300 and Y 150 give a midpoint of (+150, +250) and an end of (+300,
				// +150), while Y -100 gives (+150, +100) and (+300, -100).
				if (Y >= 1f) //yの値とmaxhighを+で調べ落ちる角度を調整
				{
					maxhigh += Y;
				}

				pos[0] =new Vector3(transform.localPosition.x+X/2f, transform.localPosition.y+maxhigh);
				pos[1] =new Vector3(transform.localPosition.x+X, transform.localPosition.y+Y);
				iTween.MoveTo (this.gameObject, iTween.Hash (
													"path",pos
													,"time",0.5f
													, "easeType", iTween.EaseType.linear));
			}
			break;
			//オブジェクトを当たり判定ありの画面外に生成し爆風を地面につける
		case 1:
			if(timer>=0.5f)
			{
				EffectMain impuct = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.Impuct );
				impuct.transform.localPosition = transform.localPosition;
				SoundManager.main.Play(SoundManager.SOUND_TYPE.Impact);
				hitCreate(new Vector3(50,50,50),new Vector3(0,0,0),new Vector3(0,0,0),0.1f,true,EnemyStatus.DEAD_TYPE.BOUND,3,0.1f);

				timer = 0;
				scene++;
			}
			break;
		case 2:
			//一定時間後にも落下しないと消える
			if(timer >= 15)
			{
				scene++;
				timer = 0;
			}
			break;
		case 3:
			if(timer >= 0.1f)
			{
				InitEffect();
			}
			break;
		}
	}

	/// <summary>
	/// エフェクトが終了した際に呼ばれるイベント
	/// </summary>
	public override void InitEffect()
	{
		// Stops any scale or path tween still running on this object before calling the base
		// InitEffect.
		iTween.Stop (this.gameObject);
		base.InitEffect ();
	}

	/// <summary>
	/// 当たり判定
	/// </summary>
	/// <param name="col">エネミーに当たった情報</param>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (scene != 2) {
			return;
		}

		var obj = col.gameObject.GetComponent<HitMain> ();
		if (obj == null) {
			return;
		}
		if (obj.DeadType != EnemyStatus.DEAD_TYPE.HOT) {
			return;
		}
		//爆風が起こる→ダメージ
		EffectMain impuct = EffectManager.main.EffectCreate( EffectConst.EFFECT_TYPE.DoramuBom );
		impuct.transform.localPosition = transform.localPosition;
		SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig);

		hitCreate (new Vector3 (300, 300, 250), new Vector3 (0, 0, 0), new Vector3 (0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.RANDOM, 5, 0.9f);

		ShackManager.getInstance ().shake (2);
		// Moving on to scene 3 makes the scene check above reject later triggers, so only the
		// first HOT collider causes an explosion.
		scene ++;
		timer = 0;
	}
}
