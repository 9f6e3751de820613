// Stand-in for the native in-app store. There is no store: every purchase is answered unpaid,
// unless a test's own code sets payForTest.
using UnityEngine;

public static class InAppStore
{
	/// <summary>For tests only: when true, purchases are answered paid.</summary>
	public static bool payForTest;

	/// <summary>Asks for product n and returns whether it was paid.</summary>
	public static bool Purchase (int n)
	{
		Debug.Log ("Store: product " + n + (payForTest ? " paid" : " not paid (no store)"));
		return payForTest;
	}
}
