/*
 * Pools effect instances by prefab name under its own transform. EffectCreate reuses an inactive
 * pooled instance, or else loads and instantiates the prefab from Resources/Effect, and then calls
 * StartEffect. EffectOff ends the active effects but keeps them pooled. EffectClear also destroys
 * them and empties every pool. Other code reaches the manager through the static main, which Awake
 * sets.
 */
using UnityEngine;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// エフェクトを出す (Resources/Effect の prefab を名前ごとに使い回す)
/// </summary>
//===============================================================
public class EffectManager : MonoBehaviour
{
	public static EffectManager main;

	const string EFFECT_PATH = "Effect/";

	Dictionary<string, List<EffectMain>> effectPool = new Dictionary<string, List<EffectMain>>();

	void Awake()
	{
		main = this;
	}

	public EffectMain EffectCreate(EffectConst.EFFECT_TYPE type)
	{
		return EffectCreate(type.ToString());
	}

	/// <summary>
	/// 名前の prefab のエフェクトを出す。終わったもの (非アクティブ) があれば使い回す
	/// </summary>
	public EffectMain EffectCreate(string effectName)
	{
		List<EffectMain> pool;
		if (!effectPool.TryGetValue(effectName, out pool))
		{
			pool = new List<EffectMain>();
			effectPool.Add(effectName, pool);
		}

		// The null check skips instances that were destroyed elsewhere but still sit in the list.
		EffectMain effect = pool.Find(x => x != null && !x.gameObject.activeSelf);
		if (effect == null)
		{
			GameObject original = Resources.Load(EFFECT_PATH + effectName) as GameObject;
			// A missing prefab gives null and adds nothing to the pool, so each later request
			// tries to load it again.
			if (original == null)
			{
				Library.LogError("EffectCreate not found " + effectName);
				return null;
			}
			effect = Instantiate(original).GetComponent<EffectMain>();
			effect.transform.parent = transform;
			pool.Add(effect);
		}
		effect.StartEffect();
		return effect;
	}

	/// <summary>
	/// 出ているエフェクトをすべて終わらせる (リーダー・ボスを倒したとき)
	/// </summary>
	public void EffectOff()
	{
		foreach (List<EffectMain> pool in effectPool.Values)
		{
			foreach (EffectMain effect in pool.ToArray())
			{
				if (effect != null && effect.gameObject.activeSelf)
				{
					effect.InitEffect();
				}
			}
		}
	}

	/// <summary>
	/// エフェクトをすべて捨てる (ゲームオーバーの後)
	/// </summary>
	public void EffectClear()
	{
		EffectOff();
		foreach (List<EffectMain> pool in effectPool.Values)
		{
			foreach (EffectMain effect in pool)
			{
				if (effect != null)
				{
					Destroy(effect.gameObject);
				}
			}
		}
		effectPool.Clear();
	}
}
