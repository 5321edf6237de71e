/*
 * Title screen. It waits for a touch, starts a fade, and after more than one second loads the
 * opening scene when story progress is 0, otherwise the game scene. A banner ad is requested on
 * start and hidden before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Title : MonoBehaviour
{
	const int
	FIRST_SCENE = 0,
	PARTY_SELECT_SCENE = 1;

	const int FADE_SCENE = 2;

	/// <summary>
	/// Starts at 0, which is FIRST_SCENE.
	/// </summary>
	int scene;

	float timer;

	AdMobManager _adMobManager;

	// Use this for initialization
	void Start ()
	{
		SaveLoad.InitializeAuto();
		FadeMove.main.OutFade();
		_adMobManager = new AdMobManager();
		_adMobManager.RequestBanner();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(scene)
		{
			case FIRST_SCENE:
				if(Library.IsTouchDown())
				{
					FadeMove.main.StartFade();
					scene = FADE_SCENE;
					timer = 0f;
				}
				break;

			case FADE_SCENE:
				timer += Time.deltaTime;
				if(timer > 1f)
				{
					int storyProgress = SaveLoad.GetStoryProgress();
					_adMobManager.HideAds();
					if(storyProgress == 0)
                    {
						SceneManager.LoadScene("opening");
                    }
					else
                    {
						SceneManager.LoadScene("game");
					}
				}
				break;
		}
	}
}
