// Stand-in for the analytics service: receives each event the game reports, prints it and keeps it.
using System.Collections.Generic;

namespace Analytics
{
	public class AnalyticsEvent
	{
		public string userId;
		public string name;
		public object[] values;

		public override string ToString()
		{
			return name + " user=" + userId + (values.Length > 0 ? " " + string.Join(" ", values) : "");
		}
	}

	public static class AnalyticsService
	{
		public static readonly List<AnalyticsEvent> events = new List<AnalyticsEvent>();

		public static void Send(string userId, string eventName, params object[] values)
		{
			AnalyticsEvent e = new AnalyticsEvent { userId = userId, name = eventName, values = values ?? new object[0] };
			events.Add(e);
			System.Console.WriteLine("analytics: " + e);
		}
	}
}
