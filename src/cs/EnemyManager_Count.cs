// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EnemyManager_Count : MonoBehaviour
{
	public static EnemyManager_Count main;
	public void CountDel() { throw new System.NotImplementedException(); }
}
