// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class DialogManager : MonoBehaviour
{
	public static DialogManager GetInstance() { throw new System.NotImplementedException(); }
	public DialogBase createDialog(GameObject parent, string title, string msg, DialogBase.DIALOG_TYPE type = DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE size = DialogBase.SCREEN_SIZE.M) { throw new System.NotImplementedException(); }
	public NameDialog CreateNameDialog() { throw new System.NotImplementedException(); }
	public void CreateCrystalOkNoDialog() { throw new System.NotImplementedException(); }
	public bool IsOpenDialog() { throw new System.NotImplementedException(); }
}
