/*
 * A pooled pickup driven by a state machine in Update, keyed by scene. It picks its target from
 * ItemManager and a random launch, then arcs under gravity until it drops 50 below a random
 * baseline. It then passes a hold step, waits one second and tweens along a two-point path to the
 * target. On arrival it plays a sound, deducts its value from ItemManager's pending total and
 * returns to the pool. create sets type, value, sprite and scale and activates the item; setErase
 * resets scene and deactivates it.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour
{
	public enum ITEM_TYPE
	{
		GOLD,
		CRISTAL,
	};

	int coinVal = 1;
	[SerializeField]
	GameObject Sparkle;

	ITEM_TYPE itemType;
	tk2dSprite coinSprite;
	int scene = 0;

	Vector3 FlyPower;
	float firstY;

	float timer;
	bool rightMove;

	float deleteTimer;

	Vector3 TargetPoint;

	float FlickeringlyTime;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void
	Update()
	{

		// The timer runs in every scene and is reset when entering scenes 3 and 4, so each wait is
		// measured from its own start.
		timer += Time.deltaTime;
		switch (scene)
		{
			case 0:
				switch (itemType)
				{
					case ItemMove.ITEM_TYPE.GOLD:
						TargetPoint = ItemManager.getInstance().GetCoinMovePoint();
						break;
					case ItemMove.ITEM_TYPE.CRISTAL:
						TargetPoint = ItemManager.getInstance().GetCristalMovePoint();
						break;
				}
				
				if (Random.Range(0, 2) == 0)
				{
					rightMove = false;
				}
				else
				{
					rightMove = true;
				}

				scene++;

				float fx = 0;
				float fy = 0;
				float randomY = 40;

				fx = Random.Range(0.2f, 1.25f);
				fy = Random.Range(0.2f, 1.25f);
				randomY = Random.Range(-100, 100);

				// x is the horizontal speed factor and y the vertical one, each 0.2 to 1.25; case
				// 1 never reads z.
				FlyPower = new Vector3(fx, fy, -10);
				// Random.Range with ints excludes 100, so the baseline is the start height shifted
				// by -100 to 99.
				firstY = transform.localPosition.y + randomY;
				break;
			case 1:
				if (FlyPower.x > 0)
				{
					FlyPower.x -= Time.deltaTime;
					if (FlyPower.x <= 0)
					{
						FlyPower.x = 0;
					}
				}
				// x decays by 1 per second down to 0, and y falls by 5 per second. With y = 1.0
				// the item rises for 0.2 s, about 50 units at 500 units per second, and then
				// falls.
				FlyPower.y -= Time.deltaTime * 5;

				Vector3 point = transform.localPosition;

				if (rightMove)
				{
					point.x += FlyPower.x * 300 * Time.deltaTime;
				}
				else
				{
					point.x -= FlyPower.x * 300 * Time.deltaTime;
				}
				point.y += FlyPower.y * 500 * Time.deltaTime;
				// Landing is detected 50 below the random baseline rather than at the start
				// height, so pieces settle at varied heights.
				if (point.y <= firstY - 50)
				{
					scene++;
					timer = 0;
				}

				transform.localPosition = point;
				break;
			case 2:
				//鍵を出す状態
				scene++;

				break;
			case 3:
				//鍵が現れて1秒後に移動
				if (timer >= 1)
				{
					Vector3[] toPosition = new Vector3[2];
					Vector3 mid = TargetPoint;
					// The midpoint is the target shifted by random amounts, so pieces from one
					// drop take different curves.
					mid.x += Random.Range(0.0105f, -200.205f);
					mid.y += Random.Range(-0.205f, 100.105f);
					toPosition[0] = mid;
					toPosition[1] = TargetPoint;

					// The move lasts 1.75 s while the spin to 1080 degrees lasts 2.5 s, so the
					// arrival check in case 4 stops the rotation early with iTween.Stop.
					iTween.MoveTo(gameObject, iTween.Hash("path", toPosition, "time", 1.75f, "easeType", iTween.EaseType.easeInCubic));
					iTween.RotateTo (gameObject, iTween.Hash ("z",1080, "time", 2.5f, "easetype", iTween.EaseType.easeInCubic));
					scene++;
					timer = 0;
				}
				break;
			case 4:
				//移動しているフェイズ
				float dist = Vector3.Distance(TargetPoint, transform.localPosition);
				// Both positions are local, so this compares the item's localPosition with the
				// target's localPosition.
				if (dist <= 40.05f)
				{
					iTween.Stop(gameObject);
					iTween.Init(gameObject);

					//お金だったら
					if (itemType == ITEM_TYPE.GOLD)
					{
						
						SoundManager.main.Play(SoundManager.SOUND_TYPE.point, false, 1, 0.8f);
						// Deducting here, on arrival, keeps the pending total equal to value still
						// in flight.
						ItemManager.getInstance().MoneyDel(GetVal());
					}
					else if (itemType == ITEM_TYPE.CRISTAL)
					{
						
						SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations, false, 1, 0.8f);
						ItemManager.getInstance().CristalDel(GetVal());
					}
					setErase();

				}
				break;
		}
	}

	//宝箱とかから出現した場合
	public void setTresureItemGet()
	{
		// Acts only while scene is 2. It skips to the waiting step with the timer at 0.35, so the
		// move starts 0.65 s later, and also restores full opacity, plays a sound and shakes the
		// item.
		if (scene == 2)
		{
			scene = 3;
			coinSprite.color = new Color(1, 1, 1, 1);
			timer = 0.35f;

			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
			iTween.ShakePosition(gameObject, iTween.Hash("x", 10.5f, "y", 10.5f, "time", 0.3f));
		}
	}


	public ITEM_TYPE getType()
	{
		return itemType;
	}

	public int GetVal()
	{
		return coinVal;
	}

//Val = 値段 type＝gold or cristal
	public void create(Vector3 point, int val, ITEM_TYPE type)
	{
		
		itemType = type;
		coinSprite = GetComponent<tk2dSprite>();
		coinSprite.color = new Color(1, 1, 1, 1);
		transform.localPosition = point;
		gameObject.SetActive(true);

		coinVal = val;
		float sizev = 1;


		Sparkle.gameObject.SetActive(false);
		if (type == ITEM_TYPE.GOLD)
		{
			bool sparkle = false;
			// Gold picks sprite and scale from value tiers. For example, 700 uses money3 at scale
			// 0.5 with the sparkle shown, and 20000 uses money3 at scale 2.
			if (val <= 5)
			{
				sizev = 0.2f;
				coinSprite.SetSprite("money1");
			}
			else if (val <= 10)
			{
				sizev = 0.5f;
				coinSprite.SetSprite("money1");
			}
			else if (val <= 100)
			{
				sizev = 0.5f;
				coinSprite.SetSprite("money2");
			}
			else if (val <= 500)
			{
				sizev = 1.0f;
				coinSprite.SetSprite("money2");
			}
			else if (val <= 1000)
			{
				coinSprite.SetSprite("money3");
				sizev = 0.5f;
				sparkle = true;
			}
			else if (val <= 10000)
			{
				coinSprite.SetSprite("money3");
				sizev = 1;
				sparkle = true;
			}
			else
			{
				coinSprite.SetSprite("money3");
				sizev = 2;
				sparkle = true;
			}
			if (sparkle)
			{
				Sparkle.gameObject.SetActive(true);
			}
		}
		else if (type == ITEM_TYPE.CRISTAL)
		{
			Sparkle.gameObject.SetActive(true);
			coinSprite.SetSprite("cristal");
			// Crystals always show the sparkle; pieces of 100 or more are drawn three times
			// larger.
			if (val >= 100)
			{
				sizev = 3;
			}
			else
			{
				sizev = 1;
			}
		}



		Vector3 size = new Vector3(sizev, sizev, sizev);
		transform.localScale = size;
	}

	public void setErase()
	{
		// Resetting scene makes the next create start again from target selection.
		scene = 0;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Blinks the sprite: opaque for 0.1 s, transparent for the next 0.1 s, then the cycle
	/// restarts.
	/// </summary>
	void FlickeringlyMove()
	{
		FlickeringlyTime += Time.deltaTime;
		if (FlickeringlyTime <= 0.1f)
		{
			coinSprite.color = new Color(1, 1, 1, 1);
		}
		else if (FlickeringlyTime <= 0.2f)
		{
			coinSprite.color = new Color(1, 1, 1, 0);
		}
		else
		{
			FlickeringlyTime = 0;
		}
	}
}
