// Stand-ins for Unity's service plug-ins: Unity Ads (Advertisement.isReady, set by the host or a
// test), Unity Analytics (CustomEvent is logged) and the UnityEngine.UI namespace, which the
// scripts name in a using directive only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>What isReady answers; the host or a test sets it.</summary>
		public static bool ready = true;

		public static bool isReady() { return ready; }
	}
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Engine.Log("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value)));
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>Nothing of this namespace is called.</summary>
	static class Unused { }
}
