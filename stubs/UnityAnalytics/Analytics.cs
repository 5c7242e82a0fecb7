// Stand-in for Unity Analytics (UnityEngine.Analytics), with only the member the game calls
// (UnityAnalyticsIntegration): CustomEvent. No analytics service here: each event is printed with its values
// through Debug.Log and kept, in order, in Analytics.SentEvents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
	}

	public static class Analytics
	{
		/// <summary>The events sent, in order: name and a copy of the values.</summary>
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> SentEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Dictionary<string, object> values = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
			SentEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, values));
			Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)));
			return AnalyticsResult.Ok;
		}
	}
}
