// Stand-in for the Flurry analytics plug-in (com.FlurryAgent): no analytics service is reached; the
// session and every event logged are kept here and printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace com
{
	public class FlurryAgent
	{
		static FlurryAgent instance;

		public static FlurryAgent Instance
		{
			get { return instance ?? (instance = new FlurryAgent()); }
		}

		/// <summary>Whether a session is open, and every event logged in this run, with its parameters.</summary>
		public bool SessionActive;
		public List<string> Events = new List<string>();

		public void onStartSession(string apiKey)
		{
			SessionActive = true;
			Runtime.Print("Flurry: session started");
		}

		public void onEndSession()
		{
			SessionActive = false;
			Runtime.Print("Flurry: session ended");
		}

		public void setReportLocation(bool reportLocation) { }

		public void logEvent(string eventName)
		{
			Events.Add(eventName);
			Runtime.Print("Flurry: event " + eventName);
		}

		public void logEvent(string eventName, bool isTimed)
		{
			Events.Add(eventName);
			Runtime.Print("Flurry: " + (isTimed ? "timed " : "") + "event " + eventName);
		}

		public void endTimedEvent(string eventName)
		{
			Events.Add(eventName + " ended");
			Runtime.Print("Flurry: event " + eventName + " ended");
		}

		public void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			string e = eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
			Events.Add(e);
			Runtime.Print("Flurry: event " + e);
		}
	}
}
