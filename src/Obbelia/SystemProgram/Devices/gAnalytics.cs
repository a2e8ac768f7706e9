/*
 * Static shortcuts that forward analytics events and exceptions to the running app's analytics
 * device; calls made while AApp.instance is null are dropped.
 */
using System;
using System.Collections.Generic;

namespace Obbelia.SystemProgram.Devices {

	public class gAnalytics {
		
		// Methods
		public gAnalytics() {
		}

		public static void trackEvent(string eventName, IDictionary<string, string> properties) {
			AApp app = AApp.instance;
			if (app == null) return;
			app.screenManager.devices.analytics.trackEvent(eventName, properties);
		}

		public static void trackException(Exception ex) {
			AApp app = AApp.instance;
			if (app == null) return;
			app.screenManager.devices.analytics.trackException(ex);
		}
	}
}
