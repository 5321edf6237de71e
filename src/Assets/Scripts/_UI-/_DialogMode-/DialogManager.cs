/*
 * Creates dialogs as children of this object from prefab originals set in the inspector. Create
 * instantiates the original, reparents it and resets its local position and scale, then the caller
 * fills in type, target, message, title and size. IsOpenDialog counts DialogBase children, so a
 * dialog counts as open while it is active under this object.
 */
using UnityEngine;

//===============================================================
/// <summary>
/// ダイアログを作る
/// </summary>
//===============================================================
public class DialogManager : MonoBehaviour
{
	static DialogManager main;

	[SerializeField]
	DialogBase dialogOriginal;

	[SerializeField]
	NameDialog nameDialogOriginal;

	void Awake()
	{
		main = this;
	}

	public static DialogManager GetInstance()
	{
		return main;
	}

	/// <summary>
	/// ダイアログを出す
	/// </summary>
	/// <param name="parent">ボタンのメッセージを送る相手</param>
	/// <param name="title">タイトル</param>
	/// <param name="msg">メッセージ</param>
	public DialogBase createDialog(GameObject parent, string title, string msg, DialogBase.DIALOG_TYPE type = DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE size = DialogBase.SCREEN_SIZE.M)
	{
		DialogBase dialog = Create(dialogOriginal);
		// setData takes the message before the title, the reverse of this method's parameter
		// order.
		dialog.setData(type, parent, msg, title);
		dialog.SetScreenSize(size);
		return dialog;
	}

	//名前入力
	public NameDialog CreateNameDialog()
	{
		NameDialog dialog = Create(nameDialogOriginal);
		// No parent receives button messages; NameDialog handles yes itself.
		dialog.setData(DialogBase.DIALOG_TYPE.YES_NO, null, "ゆうしゃの名前を入れてね", "なまえ");
		dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
		return dialog;
	}

	//オーブが足りない
	public void CreateCrystalOkNoDialog()
	{
		createDialog(null, "オーブが足りない", "オーブが足りないよ！\nオーブはショップで手に入るよ", DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
	}

	public bool IsOpenDialog()
	{
		// Without includeInactive, GetComponentsInChildren skips inactive objects, so hidden
		// dialogs do not block input.
		return GetComponentsInChildren<DialogBase>().Length > 0;
	}

	T Create<T>(T original) where T : DialogBase
	{
		T dialog = Instantiate(original);
		dialog.transform.parent = transform;
		dialog.transform.localPosition = new Vector3(0, 0, 0);
		dialog.transform.localScale = new Vector3(1, 1, 1);
		return dialog;
	}
}
