// Stand-in for the engine's analytics service: CustomEvent prints the event and its parameters.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parts = new List<string>();
            if (eventData != null)
            {
                foreach (var p in eventData)
                {
                    parts.Add(p.Key + "=" + p.Value);
                }
            }
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", parts));
            // Always Ok here; Unity can also return failure results.
            return AnalyticsResult.Ok;
        }
    }
}
