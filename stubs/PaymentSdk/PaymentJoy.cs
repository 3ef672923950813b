// Stand-in for the Java side of the carrier payment SDK (com.joymeng.PaymentSdkV2.PaymentJoy),
// which PaymentSDK reaches through AndroidJavaClass. A charge is asked, then its result is polled:
// every charge is answered unpaid (PAYMENT_FAILED, 2); only the tests can switch it to paid.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace com.joymeng.PaymentSdkV2
{
	public static class PaymentJoy
	{
		/// <summary>The answer to every charge; nothing outside the tests changes it.</summary>
		internal static int answer = PaymentResultCode.PAYMENT_FAILED;

		static readonly Dictionary<int, int> results = new Dictionary<int, int>();

		public static void onCreate(AndroidJavaObject activity)
		{
			Debug.Log("PaymentJoy.onCreate");
		}

		public static void doCharge(int chargeIndex)
		{
			Debug.Log("PaymentJoy.doCharge " + chargeIndex);
			results[chargeIndex] = answer;
		}

		/// <summary>The answer to the last charge of that index, or no result when none was asked.</summary>
		public static int getResult(int chargeIndex)
		{
			int result;
			return results.TryGetValue(chargeIndex, out result) ? result : PaymentResultCode.PAYMENT_NORESULT;
		}

		/// <summary>Whether the phone's settings allow music; the stand-in phone always does.</summary>
		public static bool isMusicon()
		{
			return true;
		}
	}
}
