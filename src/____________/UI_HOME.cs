// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class UI_HOME : UIBase
{
	public enum ACTION_KIND_MAPROUTE
	{
		None,
		ON_CHARA_DISPLAY_ONLY,
	}

	public static UI_HOME main;
	public HelpCommentManager HelpCommentManagerBaseHome;

	public void ActionMapRoutePoint(ACTION_KIND_MAPROUTE kind) { throw new System.NotImplementedException(); }
	public void ChangeBatteMode(bool flag) { throw new System.NotImplementedException(); }
	public void SettingBattlePoint() { throw new System.NotImplementedException(); }
	public void UpdateHelp() { throw new System.NotImplementedException(); }
}
