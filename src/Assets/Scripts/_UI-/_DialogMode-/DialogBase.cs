/*
 * A dialog that shows a title, a message and one of several button layouts, and whose base button
 * handlers all end by closing it. setData picks the layout and target object, and setSendMsg names
 * the messages sent to that object. Start wires each button to play the select sound, send its
 * message or run its Action, then call close. close invokes OnClose before destroying the dialog's
 * object.
 */
using UnityEngine;
using System;

public class DialogBase : MonoBehaviour
{
	public enum DIALOG_TYPE
	{
		NO_BUTTON,
		YES_NO,
		OK,
		THREE,
	}
	[SerializeField]
	private UILabel msgLabel;
	[SerializeField]
	private UILabel msgTitleLabel;
	[SerializeField]
	private UIButton YesButton;
	[SerializeField]
	private UIButton NoButton;
	[SerializeField]
	private UIButton OkButton;
	[SerializeField]
	private UIButton OneButton;
	[SerializeField]
	private UIButton TwoButton;
	[SerializeField]
	private UIButton ThreeButton;
	[SerializeField]
	private GameObject YesNoObj;
	[SerializeField]
	private GameObject OkObj;
	[SerializeField]
	private GameObject ThreeButtonObj;
	[SerializeField]
	private UISprite WindowObj;
	[SerializeField]
	private UIPanel	panelObj;
	[SerializeField]
	private UILabel[] threeButtonLabels;
	
	public Action OnYes;//!<Yesボタンの処理アクション
	public Action OnNo;//!<Noボタンの処理アクション
	public Action OnClose;//!<閉まる際のループバック
	public Action OnOneButton;//!<Oneボタンの処理アクション
	public Action OnTwoButton;//!<Twoボタンの処理アクション
	public Action OnThreeButton;//!<Threeボタンの処理アクション

	[SerializeField]
	UIScrollView ScrollObject;//!<ボタンの中スクロールオブジェとしておいて置く
	[SerializeField]
	GameObject	ScrollBar;//!<スクロールバー

	public enum SCREEN_SIZE
	{
		S,//!<地味に+-30しとく
		M,//!<中入力用
		L,//!<キャラリスト用
		LL//!<ショップとかに向ける用
	}

	void Start ()
	{
		YesButton.onClick.Clear();
		YesButton.onClick.Add(new EventDelegate(delegate() {
			OnYesAction();
		}));
		NoButton.onClick.Clear();
		// The No path plays the sound first, then sends sendMsgNo, then runs OnNo. The Yes path
		// sends sendMsg and runs OnYes before the sound.
		NoButton.onClick.Add(new EventDelegate(delegate() {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			//ボタンごとに処理を変えるかどうか
			if(sendMsgNo != string.Empty){
				baseObj.SendMessage(sendMsgNo);
			}
			//アクションで追加処理
			if (OnNo != null) {
				OnNo();
			}
			
			//自分を消して終了
			close();
		}));
		
		// The null test on OkButton also guards the One, Two and Three buttons, which are wired
		// only when an OK button is assigned.
		if (OkButton != null) {
			OkButton.onClick.Clear();
			OkButton.onClick.Add(new EventDelegate(delegate() {
				if(sendMsg != string.Empty){
					baseObj.SendMessage(sendMsg);
				}
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				close();
			}));
			OneButton.onClick.Clear();
			OneButton.onClick.Add(new EventDelegate(delegate() {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				if (OnOneButton != null) {
					OnOneButton();
				}
				close();
			}));
			TwoButton.onClick.Clear();
			TwoButton.onClick.Add(new EventDelegate(delegate() {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				if (OnTwoButton != null) {
					OnTwoButton();
				}
				close();
			}));
			ThreeButton.onClick.Clear();
			ThreeButton.onClick.Add(new EventDelegate(delegate() {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				if (OnThreeButton != null) {
					OnThreeButton();
				}
				close();
			}));
		}
		OnStart ();
	}
	/// <summary> リスト初期化 </summary>
	protected virtual void OnStart ()
	{
	}
	/// <summary> Yesボタン処理 </summary>
	protected virtual void OnYesAction()
	{
		//処理の最後にアクションチェックして、アクションで追加処理
		
		if(sendMsg != string.Empty){
			// baseObj comes from setData, so a non-null object must have been given there whenever
			// a message name is set.
			baseObj.SendMessage(sendMsg);
		}
		
		if (OnYes != null) {
			OnYes();
		}
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		close();
	}
	

	GameObject baseObj;

	private DIALOG_TYPE DialogButtonType;
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="type">種別</param>
	/// <param name="obj">メッセージ送る対象になるゲームオブジェクト</param>
	/// <param name="msg">おくるメッセージ</param>
	/// <param name="title">ダイアログタイトル</param>
	public void setData(DIALOG_TYPE type,GameObject obj, string msg, string title) {
		DialogButtonType = type;
		// All three button groups are hidden first. NO_BUTTON matches no case and so leaves the
		// dialog with no buttons.
		YesNoObj.gameObject.SetActive(false);
		OkObj.gameObject.SetActive(false);
		ThreeButtonObj.gameObject.SetActive(false);
		switch (DialogButtonType) {
		case DIALOG_TYPE.YES_NO:
			YesNoObj.gameObject.SetActive(true);
			break;
		case DIALOG_TYPE.OK:
			OkObj.gameObject.SetActive(true);
			break;
		case DIALOG_TYPE.THREE:
			ThreeButtonObj.gameObject.SetActive(true);
			break;
		}
		//情報をセット
		baseObj = obj;
		// The message gets a leading bracketed markup tag, while the title is set as given.
		msgLabel.text = "[000000]" + msg;
		msgTitleLabel.text = title;

		//スクロールは二注book
		ScrollObject.enabled = false;
		ScrollBar.SetActive (false);
	}

	//送りたいメッセを
	string sendMsg = string.Empty;
	string sendMsgNo = string.Empty;

	public void setSendMsg(string msg,string nomsg = "") {
		sendMsg = msg;
		sendMsgNo = nomsg;
	}
	/// <summary>
	/// ダイアログを閉じて消す
	/// </summary>
	public void close() {
		// OnClose runs before Destroy, so handlers can still restore whatever the dialog hid.
		if (OnClose != null) {
			OnClose();
		}
		Destroy(this.gameObject);
	}
	/// <summary>
	/// ダイアログのサイズ変更
	/// </summary>
	/// <param name="size">サイズ</param>
	public void SetScreenSize(SCREEN_SIZE size) {
		//ここ定数決め打ち
		int width = 680;
		// Width is fixed at 680. A size outside the listed cases leaves the height at 0.
		int height = 0;

		switch (size) {
		case SCREEN_SIZE.S: height = 480; break;
		case SCREEN_SIZE.M: height = 690; break;
		case SCREEN_SIZE.L: height = 900; break;
		case SCREEN_SIZE.LL: height = 1205; break;

		}

		WindowObj.SetDimensions(width,height);
	}
	/// <summary>
	/// ダイアログ表示するオブジェクトをとおす。
	/// </summary>
	/// <param name="obj">Object.</param>
	public void setObjct(GameObject obj) {
		//中身迎え入れる
		obj.transform.parent = panelObj.transform;
		obj.transform.localPosition = new Vector3(0, 0, 0);
		obj.transform.localScale = new Vector3(1,1,1);
	}
	/// <summary>
	/// ダイアログ3つボタン操作
	/// </summary>
	/// <param name="msg1">ボタン１</param>
	/// <param name="msg2">ボタン２</param>
	/// <param name="msg3">ボタン３</param>
	public void SetThreeButtonLabel(string msg1,string msg2,string msg3)
	{
		// Needs at least three labels in threeButtonLabels, in button order.
		threeButtonLabels[0].text = msg1;
		threeButtonLabels[1].text = msg2;
		threeButtonLabels[2].text = msg3;
	}
	/// <summary>
	/// イケる時だけスクロール出来るように
	/// </summary>
	public void OnScroll()
	{
		ScrollObject.enabled = true;
		// ResetPosition returns the scroll view to its start before the bar is shown.
		ScrollObject.ResetPosition();
		ScrollBar.SetActive (true);
	}
}
