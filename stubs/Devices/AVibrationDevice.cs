// Stand-in for the phone's vibration motor: there is none on a desktop, so it prints what it was
// asked to play. The on/off setting is the game's and is kept in the settings.
using System;

namespace Obbelia.SystemProgram.Devices {
	public class AVibrationDevice {

		private bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public bool isVibration() {
			return true;
		}

		/// <summary>
		/// tone lists the pulse and pause lengths in milliseconds.
		/// </summary>
		public void playOne(int[] tone) {
			if (!mEnabled || tone == null) return;
			Console.WriteLine("vibration stand-in: " + string.Join(" ", tone));
		}

		public void loadSettings(AStorage settings) {
			mEnabled = settings.readBoolean("vibration", mEnabled);
		}

		public void saveSettings(AStorage settings) {
			settings.writeBoolean("vibration", mEnabled);
		}
	}
}
