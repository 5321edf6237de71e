/*
 * Keeps a count of free gacha pulls that grows by one for each full hour since a stored time, up
 * to FREE_GACHA_MAX. The count is in the KIND_FREE_GACHA slot of SaveSystemData.saveDataVal, and
 * the time, in ticks, is in the KIND_LONG_FREE_GACHA slot of saveDataValLong. GetFreeGachaNum adds
 * the elapsed hours but writes nothing. UpdateFreeGachaNUM saves the hours and moves the stored
 * time forward. ResetFreeGachaNum saves first, then sets the count to zero.
 */
using System;

//===============================================================
/// <summary>
/// 民家ガチャ (無料): 1時間に1回分たまる、最大10回分
/// 回数と時刻は SaveSystemData に持つ (新しいセーブは時刻0なので満タンから)
/// </summary>
//===============================================================
public class SaveLoadGacha
{
	public const int FREE_GACHA_MAX = 10;

	private SaveSystemData MySystemData;

	public SaveLoadGacha(SaveSystemData data)
	{
		MySystemData = data;
	}

	//今たまっている回数 (前に数えてからたった時間の分も足す)
	public int GetFreeGachaNum()
	{
		long num = MySystemData.getSaveData(SaveLoad.SAVE_KIND.KIND_FREE_GACHA) + GetPassHour();
		// A stored 8 plus 5 elapsed hours gives 13, which is capped to 10.
		return (int)Math.Min(num, FREE_GACHA_MAX);
	}

	public bool IsFreeGachaOk()
	{
		return GetFreeGachaNum() >= 1;
	}

	//たまった分を数え直す。1時間に足りない分は次に持ち越す (満タンの間は時間をためない)
	public void UpdateFreeGachaNUM()
	{
		long hour = GetPassHour();
		// Under one full hour, nothing changes, so the partial hour keeps building.
		if (hour <= 0)
		{
			return;
		}

		int num = GetFreeGachaNum();
		MySystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_FREE_GACHA, num);
		if (num >= FREE_GACHA_MAX)
		{
			// While full, the time is reset to now so hours don't build up past the cap.
			SetTime(DateTime.Now.Ticks);
		}
		else
		{
			// Moves forward by whole hours only. With the time at 10:00 and now 12:40, hour = 2,
			// so the time becomes 12:00 and the 40 minutes carry over.
			SetTime(GetTime() + hour * TimeSpan.TicksPerHour);
		}
	}

	//全部使った
	public void ResetFreeGachaNum()
	{
		// If full before use, the next pull starts an hour from now; otherwise any partial hour is
		// kept first.
		if (GetFreeGachaNum() >= FREE_GACHA_MAX)
		{
			SetTime(DateTime.Now.Ticks);
		}
		else
		{
			UpdateFreeGachaNUM();
		}
		MySystemData.setSaveData(SaveLoad.SAVE_KIND.KIND_FREE_GACHA, 0);
	}

	long GetPassHour()
	{
		return (DateTime.Now.Ticks - GetTime()) / TimeSpan.TicksPerHour;
	}

	long GetTime()
	{
		return MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_FREE_GACHA];
	}

	void SetTime(long ticks)
	{
		MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_FREE_GACHA] = ticks;
	}
}
