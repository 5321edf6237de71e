// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class BattleManager : MonoBehaviour
{
	public int NowStageId;
	public BattleTimer GetBattleTimer() { throw new System.NotImplementedException(); }
}
