/*
 * Drives a full-screen fade sprite through scene: 0 fades in at 2 alpha per second, 1 holds, 2
 * fades out and 3 is idle. The -1 set in Awake matches no case. Reaching full in or full out sends
 * the stored message to the stored object once. Each start call clears that callback, so
 * setReturnMsgObj must be called after it.
 */
using UnityEngine;

public class FadeMove : MonoBehaviour
{
	public static FadeMove main;

	int scene;
	[SerializeField]
	UISprite feadObj;

	string sendMsg;

	GameObject returnObj;

	// Use this for initialization
	void Awake()
	{
		main = this;
		feadObj.gameObject.SetActive(false);

		// Scene -1 leaves Update inert until a fade is started.
		scene = -1;
	}

	// Update is called once per frame
	void Update()
	{
		Color feadColor = feadObj.color;
		switch (scene)
		{
			case 0:
				feadColor.a += Time.deltaTime * 2;
				if (feadColor.a >= 1)
				{
					feadColor.a = 1;
					scene++;

					if (returnObj != null)
					{
						returnObj.SendMessage(sendMsg);
					}
				}
				break;
			case 1:
				break;
			case 2:
				feadColor.a -= Time.deltaTime * 2;
				if (feadColor.a <= 0)
				{
					feadColor.a = 0;
					feadObj.gameObject.SetActive(false);
					scene++;

					if (returnObj != null)
					{
						returnObj.SendMessage(sendMsg);
					}
				}
				break;
			case 3:
				break;
		}
		// The color is written back every frame, even in the holding and idle states.
		feadObj.color = feadColor;
	}
	public static FadeMove getInstance()
	{
		return main;
	}
	public void StartFade()
	{
		// Starts from transparent black, so the fade to opaque takes half a second.
		StartFadeColor(new Color(0, 0, 0, 0));
	}


	public void StartFadeColor(Color col)
	{
		feadObj.gameObject.SetActive(true);
		feadObj.color = col;
		scene = 0;
		returnObj = null;
	}
	
	public void blackOut()
	{
		feadObj.gameObject.SetActive(true);
		feadObj.color = new Color(0, 0, 0, 1);
		// Scene 1 holds the screen black without sending the callback.
		scene = 1;

		returnObj = null;
	}

	public void OutFade()
	{
		feadObj.gameObject.SetActive(true);
		feadObj.color = new Color(0, 0, 0, 1);
		scene = 2;

		returnObj = null;
	}

	public void setReturnMsgObj(GameObject obj, string msg)
	{
		returnObj = obj;
		sendMsg = msg;
	}
}
