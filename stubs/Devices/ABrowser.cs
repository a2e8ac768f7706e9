// Stand-in for the phone's web browser and its store page (the "like" button): there is no browser
// here, so it prints what it was asked to open.
using System;

namespace Obbelia.SystemProgram.Devices {
	public class ABrowser {

		public void open(string url) {
			Console.WriteLine("browser stand-in: open " + url);
		}

		public void like() {
			Console.WriteLine("browser stand-in: open the store page to rate the game");
		}
	}
}
