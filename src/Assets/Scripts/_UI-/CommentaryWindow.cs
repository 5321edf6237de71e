/*
 * Reveals a comment one character at a time like a typewriter, then raises OnTimeEvent ten seconds
 * after the text is complete. SettingCommentary loads the text and starts typing, and Update
 * advances it every 0.02 seconds. A touch either finishes the text at once or, when typing is
 * already done, raises OnTouchEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CommentaryWindow : MonoBehaviour
{
	public event Action OnTouchEvent=null;
	public event Action OnTimeEvent=null;

	[SerializeField]
	private UILabel commentaryText;
	[SerializeField]
	private UILabel titleText;
	[SerializeField]
	private UIButton TalkButton;

	[SerializeField]
	private bool isSound=false;

	private string stackText=string.Empty;
	private int stackTextIndex=0;
	private IEnumerator coroutineNextCommentary=null;

	void Awake()
	{
		//トークボタン
		if (TalkButton != null) {
			TalkButton.onClick.Clear();
			TalkButton.onClick.Add(new EventDelegate(delegate() {
				TouchWindow_SkipMsg();
			}));
		}
		FirstSetting ();
	}

	private GameObject _commentObject;

	void Update ()
	{
		OnMove();
		if (!isToak) {
			return;
		}
		timer += Time.deltaTime;
		if (timer >= 0.02f) {
			timer = 0;
			// Example with "[000000]Hi" (length 10). The first tick skips the tag to index 8, and
			// the next shows only the tag and moves to 9. The next shows "H" and moves to 10,
			// where the full text is set and the ten-second wait starts.
			if (stackTextIndex >= stackText.Length) {
				//全部表示したので次へのカウントスタート
				commentaryText.text = stackText;
				isToak = false;
				//次のセリフを
				startNextCommentary ();
			} else {
				// This is checked before the tag test, so ticks spent skipping a tag can also play
				// the sound.
				if (isSound && stackTextIndex%4 == 0) {
					SoundManager.main.Play(SoundManager.SOUND_TYPE.comment);
				}
				//[]を見つけたら、]までスキップして次をだす
				if (stackText [stackTextIndex].ToString() == "[") {
					// If no closing bracket exists, the index runs to the end and the next tick
					// finishes the text.
					while (stackTextIndex < stackText.Length) {
						if (stackText [stackTextIndex].ToString () == "]") {
							stackTextIndex++;//]も加算して被らないようにしてから
							break;
						}
						stackTextIndex++;//]が見つからない間はカウント
					}
				} else {
					//セリフを出す
					commentaryText.text = stackText.Substring(0, stackTextIndex);
					stackTextIndex++;
				}
			}
		}
	}

	protected virtual void OnMove() {

	}

	protected virtual void FirstSetting () {
	}

	public virtual void SettingCommentary(string title, string text) {
		stackText = "[000000]" + text;
		stackTextIndex = 0;
		commentaryText.text = string.Empty;
		if (titleText != null) {
			titleText.text = title;
		}
		isToak = true;
		// Cancels a pending ten-second wait so an OnTimeEvent from the previous text cannot fire
		// over the new one.
		stopNextCommentary ();
	}

	public void SettingCharaAnime(string commentChara){
		if (commentChara != string.Empty) {
			_commentObject = UIManager.getInstance().CreateCommentChara(commentChara);
			if (_commentObject == null) {
				Library.LogError("commentCharaError " + commentChara);
				return;
			}
			_commentObject.transform.parent = this.transform;
			_commentObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			_commentObject.transform.localPosition = new Vector3(325,310,0);
		}
	}

	public void OnOffCommentObject(bool on) {
		if (_commentObject != null) {
			_commentObject.gameObject.SetActive (on);
		}
	}
	
	private float timer=0;
	
	
	private bool isToak=false;

	public void TouchWindow_SkipMsg () {
		// Finishing early does not start the ten-second wait, so after a skip only a further touch
		// moves on.
		if (isToak) {
			isToak = false;
			commentaryText.text = stackText;
		} else {
			if(OnTouchEvent != null) {
				OnTouchEvent();
			}
		}
	}

	private void stopNextCommentary() {
		if (coroutineNextCommentary != null)
		{
			StopCoroutine(coroutineNextCommentary);
			coroutineNextCommentary = null;
		}
	}
	
	private void startNextCommentary() {
		stopNextCommentary();
		coroutineNextCommentary = CoroutineNextCommntary();
		StartCoroutine(coroutineNextCommentary);
	}
	
	private IEnumerator CoroutineNextCommntary() {
			//とりあえず10秒
		yield return new WaitForSeconds(10);
		if(OnTimeEvent != null) {
			OnTimeEvent();
		}
	}

	public void EraseTolkButton()
	{
		TalkButton.gameObject.SetActive(false);
		return;
	}

}
