// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class CharaBase : MonoBehaviour
{
	public SkillFixingBase skillFixingStatus;
	public CharaStatus status;
	public int SpecialSkillIndex;
	public int charaIndex;
	public SkillStatusFixingManager.CHARA_KIND charakind;

	public virtual void onStart() { throw new System.NotImplementedException(); }
	public virtual void goAction() { throw new System.NotImplementedException(); }
	public virtual string getSkillAnime(int index) { throw new System.NotImplementedException(); }
	public virtual void AttackSkill() { throw new System.NotImplementedException(); }
	protected virtual void EndCharge() { throw new System.NotImplementedException(); }
	public animeBase getCharaAnime() { throw new System.NotImplementedException(); }
	public CharaBase_ActionTownRoute getMapMove() { throw new System.NotImplementedException(); }
	public void AuraCreate(Color col) { throw new System.NotImplementedException(); }
	public void BattleStart() { throw new System.NotImplementedException(); }
	public void CreateMagicSacle() { throw new System.NotImplementedException(); }
	public void DisplayCharacter(bool flag) { throw new System.NotImplementedException(); }
	public Vector3 GetAnimePointBase() { throw new System.NotImplementedException(); }
	public bool GetDisplay() { throw new System.NotImplementedException(); }
	public void Infighting() { throw new System.NotImplementedException(); }
	public void MapSetting(RouteObj route) { throw new System.NotImplementedException(); }
	public void SetBasePoint(GameObject point) { throw new System.NotImplementedException(); }
	public void SetChargeTimer(float time) { throw new System.NotImplementedException(); }
	public void SetRenderCamera(RenderCameraManager cam) { throw new System.NotImplementedException(); }
	public void SetStatus(CharaStatus.CHARA_ACT_STATUS st) { throw new System.NotImplementedException(); }
	public void firstSetting() { throw new System.NotImplementedException(); }
	public int getSkillLevel(int index) { throw new System.NotImplementedException(); }
	public void goWait() { throw new System.NotImplementedException(); }
	public void setAnime(object anime, string name = "", bool loop = false) { throw new System.NotImplementedException(); }
	public void setAttackFlag() { throw new System.NotImplementedException(); }
	public void setDead() { throw new System.NotImplementedException(); }
	public void setTargetInfightDistance(int distance) { throw new System.NotImplementedException(); }
	public void setTargetMovePoint(Vector3 point) { throw new System.NotImplementedException(); }
	public void startMoveTargetPoint() { throw new System.NotImplementedException(); }
}
