/*
 * Name-entry dialog: OnStart fills the input with the saved name, and OnYesAction writes the
 * edited text back to SaveLoad.MySystemData.name before the base yes handling runs.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// 名前入力ダイアログ。はいでセーブの名前にする
/// </summary>
//===============================================================
public class NameDialog : DialogBase
{
	[SerializeField]
	UIInput NameInput;

	protected override void OnStart()
	{
		NameInput.value = SaveLoad.MySystemData.name;
	}

	protected override void OnYesAction()
	{
		SaveLoad.MySystemData.name = NameInput.value;
		base.OnYesAction();
	}
}
