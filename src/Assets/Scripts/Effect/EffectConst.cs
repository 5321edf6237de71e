//===============================================================
/// <summary>
/// エフェクトの種類 (Resources/Effect の prefab 名)
/// </summary>
//===============================================================
public class EffectConst
{
	/// <summary>
	/// EffectManager loads each member by its ToString() name, so renaming a member changes which
	/// prefab is looked up.
	/// </summary>
	public enum EFFECT_TYPE
	{
		FrostBirst,
		Ground,
		Freeze,
		Flash,
		Impuct,
		HitImpact,
		BossSerihu,
		SpecialStop,
		Bom,
		FireDead,
		BossDeadBom,
		DamageNum,
		DoramuBom,
	}
}
