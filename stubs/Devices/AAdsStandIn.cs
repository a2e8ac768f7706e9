// Stand-in for the ad network that pays the free coins: there is no ad service here. It always has
// an "ad", prints that it was asked to show one and reports it watched to the end.
using System;

namespace Obbelia.SystemProgram.Devices {
	public class AAdsStandIn : IADS {

		public bool isAdAvailable() {
			return true;
		}

		public bool show(eventAds signal_completed) {
			Console.WriteLine("ads stand-in: show an ad");
			if (signal_completed != null) signal_completed(true);
			return true;
		}
	}
}
