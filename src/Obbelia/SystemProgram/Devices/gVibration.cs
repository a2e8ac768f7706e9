/*
 * Static shortcut passing a tone array to the app's vibration device, ignored while AApp.instance
 * is null.
 */
namespace Obbelia.SystemProgram.Devices {

	public class gVibration {
		
		// Methods
		public gVibration() {
		}

		public static void playOne(int[] tone) {
			AApp app = AApp.instance;
			if (app == null) return;
			app.screenManager.devices.vibration.playOne(tone);
		}
	}
}
