/*
 * Base class for battle components: in Start each passes itself to the game's battle manager,
 * which calls StartObj and stores the manager for subclasses.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// バトルの部品 (シーンが始まると BattleManager が始める)
/// </summary>
//===============================================================
public class BattleObj : MonoBehaviour
{
	protected BattleManager battleManager;

	void Start()
	{
		GameManager.getInstance().GetBattleManager().StartBattleObj(this);
	}

	public virtual void StartObj(BattleManager mgr)
	{
		battleManager = mgr;
	}
}
