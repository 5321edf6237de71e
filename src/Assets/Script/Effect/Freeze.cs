using UnityEngine;

/// <summary>
/// Freeze effect
/// </summary>
public class Freeze : EffectMain {

	/// <summary>
	/// Effect object
	/// </summary>
	[SerializeField] SpriteRenderer effectObj;

	/// <summary>
	/// Effect timer
	/// </summary>
	float timer;

	/// <summary>
	/// Awake function
	/// </summary>
	public override void OnAwake() {
		base.OnAwake();
	}

	/// <summary>
	/// Start function
	/// </summary>
	/// <param name="main">Main.</param>
	public override void OnStart(EffectMain main)
	{
		base.OnStart (main);
		// timer doubles as the alpha. It starts at 1, fades to 0 over one second, then ends the
		// effect.
		timer = 1;
		// Each start picks a fresh rotation between 0 and 360 degrees.
		transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
	}

	/// <summary>
	/// Move function
	/// </summary>
	public override void OnMove()
	{
		timer -= Time.deltaTime;
		effectObj.color = new Color (1, 1, 1, timer);
		if (timer <= 0) {
			InitEffect ();
		}
	}
}
