/*
 * Shows an enemy's attack charge by stretching a gauge along X.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 敵の攻撃ゲージ (Enemy/EnemyStatusIcon/EnemyAttackGages)
/// </summary>
//===============================================================
public class DisplayEnemyAttackGage : MonoBehaviour
{
	//ゲージの中身 (横に伸びる)
	[SerializeField]
	GameObject gage;

	public void SetGage(float per)
	{
		// Values above 1 are held at 1, so an overshoot never widens the bar.
		if (per > 1f)
		{
			per = 1f;
		}
		gage.transform.localScale = new Vector3(per, 1f, 1f);
	}
}
