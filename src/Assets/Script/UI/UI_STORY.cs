/*
 * Story screen. OpenMove fetches the message list for the saved story progress and resets to the
 * first entry; Move then shows that entry, and each touch on the commentary window advances
 * through the list. Once the last entry is reached, the Skip and Next buttons are swapped for
 * Close. Skip and Close both close the screen.
 */
using UnityEngine;

public class UI_STORY : UIBase
{
	[SerializeField]
	CommentaryWindow StoryCommentaryWindow;

	[SerializeField]
	UIButton CloseButton;

	[SerializeField]
	UIButton SkipButton;

	[SerializeField]
	UIButton NextButton;

	StoryDataBase _storyDataBase;

	int _msgIndex;

	string[] _storyMsgList;

	enum STORY_SCENE
    {
		FADE_WAIT,
		NORMAL,
    }

	STORY_SCENE _scene;

	float _timer;

	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);

		type = UIEnum.UI_TYPE.UI_STORY;

		StoryCommentaryWindow.SettingCommentary(string.Empty, string.Empty);
		_storyDataBase = new StoryDataBase();
		_storyDataBase.StartLoad();

		SkipButton.onClick.Clear();
		SkipButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Close();
		}));

		NextButton.onClick.Clear();
		NextButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			StoryCommentaryWindow.TouchWindow_SkipMsg();
		}));

		CloseButton.onClick.Clear();
		CloseButton.onClick.Add(new EventDelegate(() =>
		{
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Close();
		}));
	}

	public override void OpenMove()
	{
		base.OpenMove();

		_timer = 0f;
		_scene = STORY_SCENE.FADE_WAIT;
		_msgIndex = 0;
		_storyMsgList = _storyDataBase.GetStoryMsgList(SaveLoad.GetStoryProgress());

		CloseButton.gameObject.SetActive(false);
		SkipButton.gameObject.SetActive(true);
		NextButton.gameObject.SetActive(true);
	}

	public override void Move()
	{
		base.Move();

		switch(_scene)
        {
			case STORY_SCENE.FADE_WAIT:
				_timer += Time.deltaTime;

				// Passes on the first Move after OpenMove, since the timer starts at 0 and
				// deltaTime is not negative.
				if (_timer >= 0f)
				{
					_timer = 0f;
					StartStory();
				}
				break;

			case STORY_SCENE.NORMAL:
				break;
        }
	}

	void StartStory()
    {
		// Removing before adding keeps a single MsgNext subscription when the screen is opened
		// again.
		StoryCommentaryWindow.OnTouchEvent -= MsgNext;
		StoryCommentaryWindow.OnTouchEvent += MsgNext;

		// Expects the list to hold at least one entry.
		StoryCommentaryWindow.SettingCommentary("ストーリー", _storyMsgList[_msgIndex]);
		_scene = STORY_SCENE.NORMAL;
	}

	void MsgNext()
    {
		// Empty entries are skipped by recursing. With ["a", "", "b"], a touch at index 0 moves to
		// 1, finds it empty and shows "b" at 2. The next touch sees 2 + 1 >= 3 and shows Close.
		if(_msgIndex + 1 >= _storyMsgList.Length)
        {
			CloseButton.gameObject.SetActive(true);
			SkipButton.gameObject.SetActive(false);
			NextButton.gameObject.SetActive(false);
		}
		else
        {
			_msgIndex++;

			if (_storyMsgList[_msgIndex] == string.Empty)
			{
				MsgNext();
				return;
			}

			StoryCommentaryWindow.SettingCommentary(string.Empty, _storyMsgList[_msgIndex]);
		}
    }
}
