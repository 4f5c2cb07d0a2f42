// Stand-in for the analytics service (UnityEngine.Analytics): prints each custom event's name and data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            EngineHost.Output("[analytics] " + customEventName + " {" + data + "}");
            // Always Ok here; Unity's CustomEvent can also report errors like NotInitialized.
            return AnalyticsResult.Ok;
        }
    }
}
