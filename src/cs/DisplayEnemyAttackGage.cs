using UnityEngine;

//===============================================================
/// <summary>
/// 敵の攻撃ゲージ (Enemy/EnemyStatusIcon/EnemyAttackGages)
/// </summary>
//===============================================================
public class DisplayEnemyAttackGage : MonoBehaviour
{
}
