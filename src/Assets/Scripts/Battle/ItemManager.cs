/*
 * Pools 100 ItemMove objects and launches gold or crystal pickups from them. AllMoney and
 * AllCristal hold value that has been launched or banked but not yet collected. createItem adds
 * the amount to the total unless told not to, then splits it across free pooled items; each item
 * subtracts its own value through MoneyDel or CristalDel when it reaches its target.
 * SettingWaitMaterial banks an amount without spawning anything. CreateWaitMaterial later spawns
 * the banked total without adding it a second time. getInstance returns the instance whose Start
 * ran last.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour
{
	static ItemManager main;
	[SerializeField]
	GameObject CoinMovePoint;
	[SerializeField]
	GameObject ItemMovePoint;
	[SerializeField]
	ItemMove itemOriginal;
	List<ItemMove> items;

	public int AllMoney;
	public int AllCristal;


	const int MAX_ITEM = 100;

	bool isStop;

	// Use this for initialization
	void Start ()
	{
		items = new List<ItemMove>();
		main = this;
		for (int i = 0; i < MAX_ITEM; i++)
		{
			ItemMove obj = Instantiate(itemOriginal);
			obj.setErase();
			obj.transform.parent = transform;

			items.Add(obj);
		}
	}

	public static ItemManager getInstance()
	{
		return main;
	}

	public void createItem(Vector3 point, int val, ItemMove.ITEM_TYPE type, bool notAddAllMoney = false)
	{
		// A zero amount returns before the totals change or any item is used.
		if (val == 0)
		{
			return;
		}

		if (notAddAllMoney == false)
		{
			switch (type)
			{
				case ItemMove.ITEM_TYPE.GOLD:
					AllMoney += val;
					break;
				case ItemMove.ITEM_TYPE.CRISTAL:
					AllCristal += val;
					break;
			}
		
		}

		// Gold is split into 3 plus a random number of pieces. A value of at least 10000 adds 4
		// more pieces, and at least 50000 adds another 4.
		int count = 3 + Library.getRandomInt(0, 3);

		if (val >= 10000)
		{
			count += 4;
		}
        if (val >= 50000)
        {
            count += 4;
        }

		int splitCount = 0;
		// Each of the first count free gold items takes about half the remaining value, plus or
		// minus a third of it. After that, or at index 99, an item takes everything left;
		// remainders under 10 go whole into one item. Crystals come in pieces of 100 while 100 or
		// more remain, otherwise in pieces of 1. For example, 250 becomes two pieces of 100, then
		// fifty pieces of 1.
		for (int i = 0; i < MAX_ITEM; i++)
		{
			if (items[i].gameObject.activeSelf == false)
			{
				int pv = val;
				switch (type)
				{
					case ItemMove.ITEM_TYPE.GOLD:
						if (i < 99 && splitCount < count)
						{
							splitCount++;

							if (val >= 10)
							{
								pv = val / 2 + Library.getRandomInt(-val / 3, val / 3);
							}
						}
						break;
					case ItemMove.ITEM_TYPE.CRISTAL:
						if (pv >= MAX_ITEM)
						{
							pv = MAX_ITEM;
						}
						else
						{
							pv = 1;
						}
						break;
				}
				items[i].create(point, pv, type);
				val -= pv;
                
				if (val <= 0)
				{
					break;
				}
			}
		}

		//余っていれば現在持っている
		if (val >= 0)
		{
			Library.LogNumber("OverMoney" + val, 13);
			switch (type)
			{
				case ItemMove.ITEM_TYPE.GOLD:
					MoneyDel(val);
					break;
				case ItemMove.ITEM_TYPE.CRISTAL:
					CristalDel(val);
					break;
			}
		}

	}

	public void MoneyDel(int money)
	{
		AllMoney -= money;
	}

	public void CristalDel(int money)
	{
		AllCristal -= money;
	}


	public Vector3 GetCoinMovePoint()
	{
		return CoinMovePoint.transform.localPosition;
	}

	//宝石入手地点
	public Vector3 GetCristalMovePoint()
	{
		return ItemMovePoint.transform.localPosition;
	}

	public bool isItemAllDelete()
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].gameObject.activeSelf)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns active items within 100 units of point, using 2D world distance that ignores z.
	/// </summary>
	public List<ItemMove> getItemsNears(Vector3 point)
	{
		float manSize = 100;
		List<ItemMove> nears = new List<ItemMove>();
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].gameObject.activeSelf == false)
			{
				continue;
			}
			float dist = Vector2.Distance(point, items[i].transform.position);
			if (dist <= manSize)
			{
				nears.Add(items[i]);
			}
		}
		return nears;
	}

	public void SettingWaitMaterial(int val, ItemMove.ITEM_TYPE type)
	{
		switch (type)
		{
			case ItemMove.ITEM_TYPE.GOLD:
				AllMoney += val;
				break;
			case ItemMove.ITEM_TYPE.CRISTAL:
				AllCristal += val;
				break;
		}
	}
	public void CreateWaitMaterial(ItemMove.ITEM_TYPE type)
	{
		switch (type)
		{
			case ItemMove.ITEM_TYPE.GOLD:
				if (AllMoney >= 1)
				{
					// Passes true because SettingWaitMaterial already added this amount to the
					// total.
					getInstance().createItem(Vector3.zero, AllMoney, ItemMove.ITEM_TYPE.GOLD, true);
				}
				break;
			case ItemMove.ITEM_TYPE.CRISTAL:
				if (AllCristal >= 1)
				{
					getInstance().createItem(Vector3.zero, AllCristal, ItemMove.ITEM_TYPE.CRISTAL, true);
				}
				break;
		}
	}

}
