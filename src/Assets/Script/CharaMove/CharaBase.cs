// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class CharaBase : MonoBehaviour
{
	public SkillFixingBase skillFixingStatus;
	public CharaStatus status;
	public int SpecialSkillIndex;
	public int charaIndex;
	public SkillStatusFixingManager.CHARA_KIND charakind;

	//街の歩き
	CharaBase_ActionTownRoute _mapMove;

	//表示中か
	bool _display = true;

	//バトルの立ち位置
	GameObject _basePoint;

	public virtual void onStart()
	{
		status.act_Status = CharaStatus.CHARA_ACT_STATUS.FIRST;
	}
	public virtual void goAction() { throw new System.NotImplementedException(); }
	public virtual string getSkillAnime(int index) { throw new System.NotImplementedException(); }
	public virtual void AttackSkill() { throw new System.NotImplementedException(); }
	protected virtual void EndCharge() { throw new System.NotImplementedException(); }
	public animeBase getCharaAnime()
	{
		return GetComponent<animeBase>();
	}
	public CharaBase_ActionTownRoute getMapMove()
	{
		if (_mapMove == null)
		{
			_mapMove = new CharaBase_ActionTownRoute(this);
		}
		return _mapMove;
	}
	public void AuraCreate(Color col) { throw new System.NotImplementedException(); }
	public void BattleStart() { throw new System.NotImplementedException(); }
	public void CreateMagicSacle() { throw new System.NotImplementedException(); }
	//姿を出す・消す
	public void DisplayCharacter(bool flag)
	{
		_display = flag;
		transform.Find("Bone Animation").gameObject.SetActive(flag);
	}
	public Vector3 GetAnimePointBase() { throw new System.NotImplementedException(); }
	public bool GetDisplay()
	{
		return _display;
	}
	public void Infighting() { throw new System.NotImplementedException(); }
	//街の道の点に立たせて歩けるようにする
	public void MapSetting(RouteObj route)
	{
		transform.localPosition = route.transform.localPosition;
		DisplayCharacter(true);
		getCharaAnime().ChangeAnimeation(animeBase.AnimeType.walk, false, false, false);
		getMapMove().OnMapMove();
	}
	public void SetBasePoint(GameObject point)
	{
		_basePoint = point;
	}
	public void SetChargeTimer(float time) { throw new System.NotImplementedException(); }
	public void SetRenderCamera(RenderCameraManager cam) { throw new System.NotImplementedException(); }
	public void SetStatus(CharaStatus.CHARA_ACT_STATUS st) { throw new System.NotImplementedException(); }
	//生成したときの準備
	public void firstSetting()
	{
		status = new CharaStatus(this);
		onStart();
	}
	public int getSkillLevel(int index) { throw new System.NotImplementedException(); }
	public void goWait() { throw new System.NotImplementedException(); }
	public void setAnime(object anime, string name = "", bool loop = false) { throw new System.NotImplementedException(); }
	public void setAttackFlag() { throw new System.NotImplementedException(); }
	public void setDead() { throw new System.NotImplementedException(); }
	public void setTargetInfightDistance(int distance) { throw new System.NotImplementedException(); }
	public void setTargetMovePoint(Vector3 point) { throw new System.NotImplementedException(); }
	public void startMoveTargetPoint() { throw new System.NotImplementedException(); }
}
