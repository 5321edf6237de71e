/*
 * Keeps one shared counter, reached through the static main that Awake sets; SetCount fills it,
 * and each CountDel lowers it by one but never below zero.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// リーダーが出るまでに倒す敵の残り数
/// </summary>
//===============================================================
public class EnemyManager_Count : MonoBehaviour
{
	public static EnemyManager_Count main;

	int count;

	void Awake()
	{
		main = this;
	}

	public void SetCount(int num)
	{
		count = num;
	}

	public int GetCount()
	{
		return count;
	}

	//通常の敵を倒した
	public void CountDel()
	{
		if (count > 0)
		{
			count--;
		}
	}
}
