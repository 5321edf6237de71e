using UnityEngine;

/// <summary>
/// Freeze barrier
/// </summary>
public class FreezeBarrier : EffectMain {
	/// <summary>
	/// Target
	/// </summary>
	GameObject TargetObj;

	/// <summary>
	/// Barrier
	/// </summary>
	[SerializeField] ParticleSystem[] BarrierObj;

	/// <summary>
	/// Effect timer
	/// </summary>
	float effectTimer;
	/// <summary>
	/// Angle list
	/// </summary>
	float[] angleList;
	/// <summary>
	/// Barrier distance
	/// </summary>
	float barrierDistance;
	/// <summary>
	/// Max barrier distance
	/// </summary>
	const float barrierDistanceMax = 250;
	/// <summary>
	/// Hit time
	/// </summary>
	float hitTimer;
	/// <summary>
	/// Scene
	/// </summary>
	int scene;

	/// <summary>
	/// Start function
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		effectTimer = 0;
		scene = 0;
	}

	/// <summary>
	/// First move function
	/// </summary>
	public override void OnFirstMove()
	{
		base.OnFirstMove ();
		// This runs on the first move, so TargetObj must already be set through SetTargetSetting.
		angleList = new float[BarrierObj.Length];
		barrierDistance = 0;
		for (int i = 0; i < BarrierObj.Length; ++i) {
			// Integer division spreads the barriers evenly. With 3 barriers the angles are 0, 120
			// and 240.
			angleList [i] = 360 * i / BarrierObj.Length;
			BarrierObj[i].transform.localPosition = TargetObj.transform.localPosition;
			BarrierObj [i].Play ();
		}
	}

	/// <summary>
	/// Move function
	/// </summary>
	public override void OnMove()
	{
		base.OnMove ();
		effectTimer += Time.deltaTime;

		switch (scene) {
		case 0:
			// Distance grows by 250 per second, reaching about 250 after the one-second scene 0.
			// Scene 2 shrinks it at the same rate back to about zero.
			barrierDistance += Time.deltaTime * barrierDistanceMax;
			UpdateBarrierPoint();
			if (effectTimer >= 1) {
				effectTimer = 0;
				scene++;
			}
			break;
		case 1:
			UpdateAngle();
			UpdateBarrierPoint();
			// Scene 1 orbits at full distance for 8 seconds, turning 100 degrees per second.
			if(effectTimer >= 8)
			{
				effectTimer = 0;
				scene++;
			}
			break;
		case 2:
			UpdateAngle();
			barrierDistance -= Time.deltaTime * barrierDistanceMax;
			UpdateBarrierPoint();
			if (effectTimer >= 1) {
				effectTimer = 0;
				scene++;
			}
			break;
		case 3:
			// Scene 3 clears the particles and ends the effect on its first frame.
			for (int i = 0; i < BarrierObj.Length; ++i) {
				BarrierObj [i].Clear ();
			}
			InitEffect ();
			break;
		}

		//Hit enemy
		if (scene <= 1) {
			hitTimer += Time.deltaTime;
			if (hitTimer >= 0.3f) {
				for (int i = 0; i < BarrierObj.Length; ++i) {
					Vector3 point = BarrierObj [i].transform.position;
					hitCreate(new Vector3(150, 150, 50), point, new Vector3(0, 0, 0), 0.2f, true, EnemyStatus.DEAD_TYPE.COLD,3,0.3f);
				}
				hitTimer = 0;
			}
		}
	}

	/// <summary>
	/// Rotate angle
	/// </summary>
	void UpdateAngle()
	{
		for (int i = 0; i < BarrierObj.Length; ++i) {
			angleList[i] += Time.deltaTime * 100;
		}
	}

	/// <summary>
	/// Update barrier point
	/// </summary>
	void UpdateBarrierPoint()
	{
		for (int i = 0; i < BarrierObj.Length; ++i) {
			Vector3 point = Lib_MoveBase.MoveAngle (TargetObj.transform.localPosition, angleList [i], barrierDistance);
			BarrierObj [i].transform.localPosition = point;
		}
	}

	/// <summary>
	/// Sets the target setting.
	/// </summary>
	/// <param name="target">Target.</param>
	public void SetTargetSetting(GameObject target)
	{
		TargetObj = target;
	}
}
