// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public static EffectManager main;
	public EffectMain EffectCreate(EffectConst.EFFECT_TYPE type) { throw new System.NotImplementedException(); }
	public void EffectClear() { throw new System.NotImplementedException(); }
	public void EffectOff() { throw new System.NotImplementedException(); }
}
