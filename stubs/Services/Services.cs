// Stand-ins for services that are not rebuilt: Unity Ads (UnityEngine.Advertisements), Unity Analytics
// (UnityEngine.Analytics) and the game service behind UnityEngine.Social. They record and print what they are asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>Shows a placeholder for a frame, then answers Finished.</summary>
	public static class Advertisement
	{
		static bool initialized;

		public static bool isShowing { get; private set; }

		public static void Initialize(string appId, bool testMode = false) { initialized = true; }
		public static bool IsReady() { return IsReady(null); }
		public static bool IsReady(string zoneId) { return initialized && !isShowing; }

		public static void Show(string zoneId, ShowOptions options)
		{
			isShowing = true;
			Host.log("ad " + (zoneId ?? "default") + ": placeholder shown");
			Engine.endOfFrame.Add(() => Engine.endOfFrame.Add(() =>
			{
				isShowing = false;
				if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
			}));
		}

		internal static void clear() { initialized = false; isShowing = false; }
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>Every event sent, in order.</summary>
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			Host.log("analytics " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>Every achievement id reported, in order.</summary>
		public static readonly List<string> reported = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reported.Add(achievementID);
			Host.log("achievement " + achievementID + " " + progress + "%");
			if (callback != null) callback(true);
		}
	}
}
