/*
 * Moves a spinning axe along the angle returned by CalculationEnemyAngle, with four patterns
 * chosen by the effect pattern. The first contact comes in through HitEraseEvent, which moves
 * scene to 1. After that, the left and right axes veer off at a random angle, the last axe flies
 * back to a point offset from getcharadata().GetAnimePointBase(), and the EX axe slows down and
 * deals five more timed hits. _lifeTimer counts down every frame and calls InitEffect at zero, and
 * each pattern shortens or extends it.
 */
using UnityEngine;

/// <summary>
/// 斧弾
/// </summary>
public class AxShot : EffectMain
{
    private UnityEngine.Vector3 _firstPoint = UnityEngine.Vector3.zero;
	/// <summary>
	/// シーン
	/// </summary>
	private int scene;

	/// <summary>
	/// 移動角度
	/// </summary>
	private float _moveAngle;

	/// <summary>
	/// 角度変化速度
	/// </summary>
	private float _angleChangeSpeed;

	/// <summary>
	/// 生存タイマー
	/// </summary>
	private float _lifeTimer;
	private float _animeTimer;
    private int _exAxHit;

	/// <summary>
	/// These are values of GetEffectPattern: L_AX and LAST_AX spin one way, R_AX the other way, and
	/// EX_AX is drawn at double scale.
	/// </summary>
	private const int L_AX		= 0;
	private const int R_AX		= 1;
	private const int LAST_AX	= 2;
    private const int EX_AX = 3;

	/// <summary>
	/// Total seconds the last axe gets from launch to the end of its return; LastAxReturn splits it
	/// between the outbound flight and the return.
	/// </summary>
	private const float RETURN_AX_SPEED = 0.6f;


	public override void OnFirstMove ()
	{
		base.OnFirstMove ();
		scene = 0;
		_moveAngle = CalculationEnemyAngle ();
		float angleZ = 0;
        Vector3 scale = new Vector3(1, 1, 1);
		switch (GetEffectPattern ())
		{
		case L_AX:
		case LAST_AX:
			angleZ = -25;
			_angleChangeSpeed = -50;
			break;
		case R_AX:
			angleZ = -110;
			_angleChangeSpeed = 50;
			break;
		case EX_AX:
			angleZ = 40;
			_angleChangeSpeed = -50;
            scale= new Vector3(2, 2, 2);
			break;
		}
        transform.localScale = scale;

		transform.localEulerAngles = new Vector3 (0, 0, angleZ);

		//当たり判定作成
		hitCreate (new Vector3 (5, 5, 50), new Vector3 (0, 0, 0), new Vector3 (0, 0, 0), 4, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 1, 0.1f);
		_firstPoint = transform.localPosition;

		_animeTimer = 0;
		_lifeTimer = 4;
        _exAxHit = 0;
	}

	public override void OnMove ()
	{
		base.OnMove ();

		// Rotation and the moves below are applied per frame, not scaled by Time.deltaTime: 50
		// degrees and 30 units each frame.
		Vector3 point = transform.localEulerAngles;
		point.z += _angleChangeSpeed;
		transform.localEulerAngles = point;

		_lifeTimer -= Time.deltaTime;
		if (_lifeTimer <= 0) {
			InitEffect ();
		}

		switch (scene)
		{
		//移動
		case 0:
			switch (GetEffectPattern ())
			{
			// Only the last axe advances _animeTimer in scene 0, so it turns back after 0.3 s even
			// when it hits nothing.
			case LAST_AX:
				_animeTimer += Time.deltaTime;
				if (_animeTimer >= 0.3f)
				{
					scene = 1;
					LastAxReturn ();
				}
				transform.localPosition = Lib_MoveBase.MoveAngle (transform.localPosition, _moveAngle, 30);
				break;
			default:
				transform.localPosition = Lib_MoveBase.MoveAngle (transform.localPosition, _moveAngle, 30);
				break;
			}
			break;
        //斧戻る
		case 1:
			switch (GetEffectPattern ())
			{
                case EX_AX:
                    _animeTimer += Time.deltaTime;
                    // For EX_AX, _animeTimer is still 0 from OnFirstMove, so the first extra hit
                    // comes 0.2 s after contact; the fifth, at about 1 s, also cuts the remaining
                    // life to 0.3 s.
                    if (_animeTimer >= 0.2f && _exAxHit < 5)
                    {
                        //衝撃出す
                        ImpuctCrate();
                        float hitTime = 0.1f;
                        ++_exAxHit;
                        _moveAngle = CalculationEnemyAngle();
                        if (_exAxHit == 5)
                        {
                            hitTime = 0.5f;
                            _lifeTimer = 0.3f;
                            SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig);
                            ShackManager.getInstance().shake(10.5f);
                            EffectMain impact = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.HitImpact);
                            impact.transform.localPosition = transform.localPosition;
                            impact.transform.localScale = new Vector3(2, 2, 2);
                        }
                        else
                        {
                            SoundManager.main.Play(SoundManager.SOUND_TYPE.AxAttack);
                        }
                        hitCreate(new Vector3(150, 150, 100), new Vector3(0, 0, 0), new Vector3(0, 0, 0), hitTime, true, EnemyStatus.DEAD_TYPE.RANDOM, 4, 0.1f);
                        _animeTimer = 0;
                    }
                    // Speed 5 while the five hits land, then 30 once they are done.
                    float moveSpeed = 5;
                    if (_exAxHit >= 5)
                    {
                        moveSpeed = 30;
                    }
                    transform.localPosition = Lib_MoveBase.MoveAngle(transform.localPosition, _moveAngle, moveSpeed);
                    break;
			case LAST_AX:
		        // Targets a point 50 right and 120 above the character's anime point, re-aimed
		        // every frame over 0.3 s.
		        Vector3 pos = getcharadata().GetAnimePointBase();
				pos.y += 120;
				pos.x += 50;
				float timer = 0.3f;
				iTween.MoveUpdate (gameObject, iTween.Hash (
									"position",pos
									,"time",timer
									,"easetype",iTween.EaseType.linear
									,"islocal",true));
				break;
				
			default:
				transform.localPosition = Lib_MoveBase.MoveAngle (transform.localPosition, _moveAngle, 30);
				break;
			}
			break;
		}
	}

	public override void HitEraseEvent (GameObject obj)
	{
		// Only the first contact counts, because scene 1 turns later calls into no-ops.
		if (scene == 0) {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.AxAttack);
			scene = 1;
			ImpuctCrate ();

			float hitDamage = 0.9f;
			switch (GetEffectPattern ())
			{
			case EX_AX:
				hitDamage = 0.1f;
				break;
			}

			hitCreate (new Vector3 (50, 50, 100), new Vector3 (0, 0, 0), new Vector3 (0, 0, 0), 0.1f, true, EnemyStatus.DEAD_TYPE.STRAIGHT, 2, hitDamage);

			switch (GetEffectPattern ())
			{
			case EX_AX:
                _lifeTimer = 4.1f;
				break;
			case LAST_AX:
				LastAxReturn ();
				break;
			case L_AX:
			case R_AX:
			default:
				// Random.Range with ints excludes the max, so the heading turns by -90 to 89
				// degrees, and one second of flight remains.
				_moveAngle += UnityEngine.Random.Range (-90, 90);
				_lifeTimer = 1;
				break;
			}
		}
	}

	private void ImpuctCrate()
	{
		float scale = 0.7f;
		switch (GetEffectPattern ())
		{
		case EX_AX:
			scale = 1;
			break;
		}

		var obj = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.Impuct);
		obj.transform.localPosition = transform.localPosition;
		obj.transform.localScale = new Vector3 (scale, scale, scale);
	}

	private void LastAxReturn()
	{
		// Gives the return trip whatever is left of 0.6 s; for example, turning back at 0.32 s
		// leaves 0.28 s, and a hit at 0.1 s leaves 0.5 s.
		_lifeTimer = RETURN_AX_SPEED - _animeTimer;
	}
}
