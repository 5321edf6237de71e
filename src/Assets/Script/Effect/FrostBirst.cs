using UnityEngine;

/// <summary>
/// Frost birst
/// </summary>
public class FrostBirst : EffectMain {

	/// <summary>
	/// Frost hit original
	/// </summary>
	ParticleSystem FrostHitOriginal;

	/// <summary>
	/// Effect size
	/// </summary>
	float effectSize;

	/// <summary>
	/// Birst power
	/// </summary>
	float birstPower;

	/// <summary>
	/// Timer
	/// </summary>
	float timer;

	/// <summary>
	/// First move function
	/// </summary>
	public override void OnFirstMove()
	{
		base.OnFirstMove ();
		// The particle system is looked up once and kept for later runs.
		if (FrostHitOriginal == null) {
			FrostHitOriginal = GetComponent<ParticleSystem> ();
		}

		// The size sets both particle size and speed, and the hit box is two thirds of it. A size
		// of 360 gives a 240 by 240 hit.
		FrostHitOriginal.startSize = effectSize;
		FrostHitOriginal.startSpeed = effectSize;
		FrostHitOriginal.Play (true);

		damageColor = GameConst.FROST_DAMAGE_COLOR;

		// A power of 0 or less shows the burst without any hit.
		if (birstPower > 0) {
			hitCreate (new Vector3 (effectSize / 3 * 2, effectSize / 3*2, 50), new Vector3 (0, 0, 0), new Vector3 (0, 0, 0), 0.2f, true, EnemyStatus.DEAD_TYPE.COLD, 4, birstPower);
		}
		// The burst lasts 1.5 s before its particles are cleared and hidden.
		timer = 1.5f;
	}

	/// <summary>
	/// Start function
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		damageColor = GameConst.FROST_DAMAGE_COLOR;
	}

	/// <summary>
	/// Move function
	/// </summary>
	public override void OnMove()
	{
		base.OnMove ();
		timer -= Time.deltaTime;
		if (timer <= 0) {
			FrostHitOriginal.Clear ();
			FrostHitOriginal.gameObject.SetActive (false);
			InitEffect ();
		}
	}


	/// <summary>
	/// Setting the birst
	/// </summary>
	/// <param name="point">Point.</param>
	/// <param name="ef">Ef.</param>
	/// <param name="size">Size.</param>
	/// <param name="power">Power.</param>
	public void birstSetting(Vector3 point, EffectMain ef, float size, float power)
	{
		// Must be called before the first move, because OnFirstMove reads effectSize and
		// birstPower.
		transform.localPosition = point;
		pastePower(ef);
		effectSize = size;
		birstPower = power;
	}
}
