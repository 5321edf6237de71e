// SKELETON: 中身は各 issue で書く
using UnityEngine;

public class StoryDataBase
{
	public void StartLoad() { throw new System.NotImplementedException(); }
	public string[] GetStoryMsgList(int progress) { throw new System.NotImplementedException(); }
}
