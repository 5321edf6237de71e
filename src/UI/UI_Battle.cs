// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class UI_Battle : UIBase
{
	public static UI_Battle main;
	public void CloseBattleDialog() { throw new System.NotImplementedException(); }
	public void FastBonusDisp(bool flag) { throw new System.NotImplementedException(); }
	public void SetTimeDamageDisplay(bool flag) { throw new System.NotImplementedException(); }
	public void SettingMaxLife(long life, string name, string icon) { throw new System.NotImplementedException(); }
	public void SettingMaxLife(float life, string name, string icon, bool player) { throw new System.NotImplementedException(); }
	public void TouchInit() { throw new System.NotImplementedException(); }
	public void UpdateLifePoint(long life, bool flag) { throw new System.NotImplementedException(); }
	public void UpdateLifePoint(float life, bool flag, bool flag2) { throw new System.NotImplementedException(); }
	public void UpdateTopMsg() { throw new System.NotImplementedException(); }
}
