using System;
using Microsoft.Xna.Framework.Content;

namespace Obbelia.SystemProgram.Devices
{
	/// <summary>
	/// The phone's services as the game sees them: storage, sound and the rest, with their
	/// settings kept in the storage.
	/// </summary>
	public class ADevices
	{
		public readonly AStorage storage;
		public readonly ASoundDevice sound = new ASoundDevice();
		public readonly ACulture culture = new ACulture();
		public readonly AMusicDevice music = new AMusicDevice();
		public readonly AVibrationDevice vibration = new AVibrationDevice();
		public readonly AAnalytics analytics = new AAnalytics();
		public readonly AMarketplace marketplace = new AMarketplace(new ABilling());
		public readonly ANetworkWeb network = new ANetworkWeb();

		public ADevices(AStorage storage)
		{
			this.storage = storage;
		}

		public void loadContent(ContentManager content)
		{
			sound.loadContent(content);
			music.loadContent(content);
		}

		public void loadSettings()
		{
			culture.loadSettings(storage);
			sound.loadSettings(storage);
			music.loadSettings(storage);
			vibration.loadSettings(storage);
		}

		public void saveSettings()
		{
			culture.saveSettings(storage);
			sound.saveSettings(storage);
			music.saveSettings(storage);
			vibration.saveSettings(storage);
		}

		public void update(TimeSpan gameTime)
		{
			sound.update(gameTime);
			network.update();
		}
	}
}
