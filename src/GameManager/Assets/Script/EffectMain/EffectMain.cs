// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EffectMain : MonoBehaviour
{
	public Color damageColor;

	public virtual void OnAwake() { throw new System.NotImplementedException(); }
	public virtual void OnStart(EffectMain main) { throw new System.NotImplementedException(); }
	public virtual void OnFirstMove() { throw new System.NotImplementedException(); }
	public virtual void OnMove() { throw new System.NotImplementedException(); }
	public virtual void HitEraseEvent(GameObject hit) { throw new System.NotImplementedException(); }
	public virtual void InitEffect() { throw new System.NotImplementedException(); }
	public CharaBase getcharadata() { throw new System.NotImplementedException(); }
	public HitMain getHitObj() { throw new System.NotImplementedException(); }
	public float CalculationEnemyAngle() { throw new System.NotImplementedException(); }
	public int GetEffectPattern() { throw new System.NotImplementedException(); }
	public void SetEffectPattern(int pattern) { throw new System.NotImplementedException(); }
	public void hitCreate(Vector3 hitSize, Vector3 holdVect, Vector3 holdRandom, float hitTime, bool dead, EnemyStatus.DEAD_TYPE deadType, int hitNum, float powerRate) { throw new System.NotImplementedException(); }
	public void hitCreate(Vector3 hitSize, Vector3 point, Vector3 holdVect, Vector3 holdRandom, float hitTime, bool dead, EnemyStatus.DEAD_TYPE deadType, int hitNum, float powerRate) { throw new System.NotImplementedException(); }
	public void pastePower(EffectMain ef) { throw new System.NotImplementedException(); }
}
