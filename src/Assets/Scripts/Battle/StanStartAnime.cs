using UnityEngine;

//===============================================================
/// <summary>
/// スタンの星 (Enemy/EnemyStatusIcon/EnemyStanStar)
/// </summary>
//===============================================================
public class StanStartAnime : MonoBehaviour
{
}
