// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EnemyAnimeBase : MonoBehaviour
{
	public GameObject GetAnimeObject() { throw new System.NotImplementedException(); }
	public Color getColor() { throw new System.NotImplementedException(); }
	public void InitPosition() { throw new System.NotImplementedException(); }
	public void UpdateMove() { throw new System.NotImplementedException(); }
	public void setColor(Color col) { throw new System.NotImplementedException(); }
	public void setNowAnime(EnemyStatus.ENEMY_TYPE type) { throw new System.NotImplementedException(); }
}
