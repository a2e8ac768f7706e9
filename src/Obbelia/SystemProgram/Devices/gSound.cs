/*
 * Static shortcuts to the running app's sound device that pass the name straight through; both do
 * nothing while AApp.instance is null.
 */
namespace Obbelia.SystemProgram.Devices {

	public class gSound {

		// Methods
		public gSound() {
		}

		public static void play(string name) {
			AApp app = AApp.instance;
			if (app == null) return;
			app.screenManager.devices.sound.play(name);
		}

		public static void playOne(string name) {
			AApp app = AApp.instance;
			if (app == null) return;
			app.screenManager.devices.sound.playOne(name);
		}
	}
}
