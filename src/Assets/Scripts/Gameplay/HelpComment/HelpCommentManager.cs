/*
 * Shows or hides the tutorial help commentary from the tutorial flag in save data and from which
 * screens are open. FirstSetting hides it and subscribes to the UI manager's open and close
 * events, so each open or close reruns the visibility check.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpCommentManager : MonoBehaviour {

	[SerializeField]
	private HelpCommentarMove	HelpComment;

	public void FirstSetting()
	{
		HelpComment.gameObject.SetActive (false);
		//画面が開いたら・閉じたら (閉じた画面が消えてから) 見直す
		UIManager.getInstance().OnOpen += CheckHelpCommentView;
		UIManager.getInstance().OnClose += () => Invoke ("CheckHelpCommentView", 0f);
	}

	public void UpdateTutorial()
	{
		if (SaveLoad.MySystemData.GetTutorialSlime () == 1) {//チュートリアル中
			HelpComment.gameObject.SetActive (true);
			HelpComment.UpdateComment();
		} else {
			HelpComment.gameObject.SetActive (false);
		}
	}

	private void CheckHelpCommentView()
	{
		//右端にいれたパネルからホーム以外全部見る
		List<UIBase>	uiList = UIManager.getInstance().GetUIs().FindAll(delegate(UIBase x) {return (!(x.type == UIEnum.UI_TYPE.UI_HOME));});
		// Home is filtered out first, then only active panels are kept. An empty list means
		// nothing but home is showing, and only then, with the tutorial flag at 1, is the help
		// shown.
		List<UIBase>	viewUIList = uiList.FindAll(delegate(UIBase x) {return x.gameObject.activeSelf;});
		//対象に
		if (viewUIList.Count == 0 && SaveLoad.MySystemData.GetTutorialSlime () == 1) {
			HelpComment.gameObject.SetActive (true);
		} else {
			HelpComment.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// Ignores both arguments so it can act as an event handler that reruns the parameterless
	/// check.
	/// </summary>
	private void CheckHelpCommentView(UIEnum.UI_TYPE type, UIBase baseui)
	{
		CheckHelpCommentView();
	}
	private void SceneChange(GameManager.GAME_SCENE scene)
	{
		switch (scene) {
		case GameManager.GAME_SCENE.STAGE_SELECT:
		{
			HelpComment.gameObject.SetActive(true);
		}
			break;
		default:
		{
			HelpComment.gameObject.SetActive(false);
		}
			break;
		}
	}
}
