/*
 * Static helpers: touch input read from the left mouse button and mouse position, random numbers
 * wrapping Unity's Random.Range, logging, time scale, a plain comma splitter for master CSVs, and
 * share helpers that only write the address they would open to the debug log.
 */
using UnityEngine;
using System.Collections;

//===============================================================
/// <summary>
/// 共通処理 (タッチ入力・乱数・ログ・時間の速さ・CSV・SNS)
/// </summary>
//===============================================================
public static class Library
{
	/// <summary>
	/// Only LogNumber checks this flag; LogError always logs.
	/// </summary>
	public static bool DEBUG = false;

	const string TWITTER_URL = "https://twitter.com/intent/tweet?text=";
	const string FACEBOOK_URL = "https://www.facebook.com/sharer/sharer.php?u=";
	const string GAME_URL = "https://ranking.example/yudora/";

	//タッチ
	public static bool IsTouchDown()
	{
		return Input.GetMouseButtonDown(0);
	}

	public static bool IsTouch()
	{
		return Input.GetMouseButton(0);
	}

	public static Vector3 GetTouchPoint()
	{
		return Input.mousePosition;
	}

	//乱数 (int は max を含まない)
	public static int getRandomInt(int min, int max)
	{
		// Example: getRandomInt(0, 3) gives 0, 1 or 2, while the float version can return max
		// itself.
		return Random.Range(min, max);
	}

	public static float getRandomFloat(float min, float max)
	{
		return Random.Range(min, max);
	}

	//ログ
	public static void LogNumber(string msg, int number)
	{
		if (DEBUG)
		{
			Debug.Log("[" + number + "] " + msg);
		}
	}

	public static void LogError(string msg)
	{
		Debug.LogError(msg);
	}

	//時間の速さ
	public static void timeScaleChange(float scale)
	{
		Time.timeScale = scale;
	}

	//止めたあと、選んでいるバトルの速さに戻す
	public static void UpdateBattleTimeSpeed()
	{
		// Restores the battle speed stored in the save data.
		Time.timeScale = SaveLoad.MySystemData.GetBattleSpeed();
	}

	//CSV を行ごと・セルごとに分ける
	public static ArrayList ConvertCSV(string text)
	{
		ArrayList rows = new ArrayList();
		// Removing "\r" lets CRLF and LF files split the same way. Blank lines are dropped and
		// cells are trimmed, but there is no quoting, so a comma inside a cell splits it; e.g. "A,
		// 0.5 ," gives ["A", "0.5", ""].
		foreach (string line in text.Replace("\r", "").Split('\n'))
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			ArrayList cells = new ArrayList();
			foreach (string cell in line.Split(','))
			{
				cells.Add(cell.Trim());
			}
			rows.Add(cells);
		}
		return rows;
	}

	//SNS (開くアドレスをログに出す)
	public static void OpenTwitter(int rank, SkillStatusFixingManager.CHARA_KIND chara)
	{
		string text = "ゆうしゃVSドラゴン ランキング " + rank + "位! (" + chara + ") " + GAME_URL;
		// The share text is percent-encoded, spaces and Japanese text included, before it is
		// appended.
		Debug.Log("OpenURL: " + TWITTER_URL + System.Uri.EscapeDataString(text));
	}

	public static void FacebockForWebPlayer()
	{
		Debug.Log("OpenURL: " + FACEBOOK_URL + System.Uri.EscapeDataString(GAME_URL));
	}

	public static void openReview()
	{
		Debug.Log("OpenURL: " + GAME_URL + "review");
	}
}
