/*
 * Loads story lines from the Master/story CSV resource into two parallel lists and returns the
 * lines for one progress value in file order. StartLoad must run before GetStoryMsgList, because
 * the lists are only created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//===============================================================
/// <summary>
/// ストーリーの文章 (Master/story: 進み,文章 の行。文章の \n は改行)
/// </summary>
//===============================================================
public class StoryDataBase
{
	List<int> _progressList;
	List<string> _msgList;

	public void StartLoad()
	{
		_progressList = new List<int>();
		_msgList = new List<string>();

		TextAsset asset = Resources.Load("Master/story") as TextAsset;
		foreach (ArrayList row in Library.ConvertCSV(asset.ToString()))
		{
			_progressList.Add(int.Parse((string)row[0]));
			_msgList.Add(((string)row[1]).Replace("\\n", "\n"));
		}
	}

	//その進みのときの文章
	public string[] GetStoryMsgList(int progress)
	{
		List<string> list = new List<string>();
		for (int i = 0; i < _progressList.Count; i++)
		{
			if (_progressList[i] == progress)
			{
				list.Add(_msgList[i]);
			}
		}
		// A progress value with no rows gives an empty array.
		return list.ToArray();
	}
}
