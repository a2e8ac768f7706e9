// Stand-in for the analytics service the game reports its events to: it prints each event.
using System;
using System.Collections.Generic;

namespace Obbelia.SystemProgram.Devices {
	public class AAnalytics {

		public void trackEvent(string eventName, IDictionary<string, string> properties) {
			var values = new List<string>();
			if (properties != null) {
				foreach (var item in properties) values.Add(item.Key + "=" + item.Value);
			}
			Console.WriteLine("analytics stand-in: " + eventName + " " + string.Join(" ", values));
		}

		public void trackException(Exception ex) {
			Console.WriteLine("analytics stand-in: exception " + ex.Message);
		}
	}
}
