// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class UI_EXP_RESULT : UIBase
{
	public static UI_EXP_RESULT main;
	public void SetExpResultData(ExpResultData data) { throw new System.NotImplementedException(); }
}
