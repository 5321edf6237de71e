// Stand-in for the in-app purchase store: every purchase answers unpaid (OnFailure).
// Only a test's own call (the internal testPaid switch) makes it answer paid.
using System;
using UnityEngine;

public class StoreManager
{
	public static string[] Cristal_ID_NUM = new string[]
	{
		"yudora.cristal.120",
		"yudora.cristal.360",
		"yudora.cristal.750",
		"yudora.cristal.1600",
		"yudora.cristal.3500",
		"yudora.cristal.7500",
	};

	internal static bool testPaid;

	public Action<string> OnSuccess;
	public Action OnFailure;

	public void InitializePurchasing()
	{
		Debug.Log("Store: purchasing initialized (stand-in, unpaid)");
	}

	public void BuyCristal(string productId)
	{
		Debug.Log("Store: buy " + productId + (testPaid ? " -> paid" : " -> not paid"));
		if (testPaid)
		{
			if (OnSuccess != null) OnSuccess(productId);
		}
		else if (OnFailure != null)
		{
			OnFailure();
		}
	}
}
