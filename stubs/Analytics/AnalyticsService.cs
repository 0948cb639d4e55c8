// Stand-in for the analytics service: receives each event the game reports and prints it.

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
		public static void Send(string userId, string eventName, params object[] values)
		{
			AnalyticsEvent e = new AnalyticsEvent { userId = userId, name = eventName, values = values ?? new object[0] };
			System.Console.WriteLine("analytics: " + e);
		}
	}
}
