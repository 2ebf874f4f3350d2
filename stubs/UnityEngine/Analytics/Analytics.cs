// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent; each event is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>
		/// Returns nothing here, unlike Unity, which returns an AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			Debug.Log("Analytics event " + customEventName + " {" + data + "}");
		}

		public static void Transaction(string productId, decimal amount, string currency)
		{
			Debug.Log("Analytics transaction " + productId + " " + amount + " " + currency);
		}
	}
}
