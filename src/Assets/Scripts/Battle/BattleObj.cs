using UnityEngine;

//===============================================================
/// <summary>
/// バトルの部品 (BattleManager が始める)
/// </summary>
//===============================================================
public class BattleObj : MonoBehaviour
{
	protected BattleManager battleManager;

	public virtual void StartObj(BattleManager mgr)
	{
		battleManager = mgr;
	}
}
