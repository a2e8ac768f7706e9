using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Obbelia.SystemProgram.License;

namespace Obbelia.SystemProgram.Devices
{
	/// <summary>
	/// The phone's services as the game sees them: storage, sound and the rest, with their
	/// settings kept in the storage.
	/// </summary>
	public class ADevices
	{
		private readonly Game mGame;
		private readonly ABrowser mBrowser = new ABrowser();

		public readonly AStorage storage;
		public readonly ASoundDevice sound = new ASoundDevice();
		public readonly ACulture culture = new ACulture();
		public readonly AMusicDevice music = new AMusicDevice();
		public readonly AVibrationDevice vibration = new AVibrationDevice();
		public readonly AAnalytics analytics = new AAnalytics();
		public readonly AMarketplace marketplace = new AMarketplace(new ABilling());
		public readonly ANetworkWeb network = new ANetworkWeb();
		public readonly AAdvertisements advertisements = new AAdvertisements();
		public readonly ALicense license;
		public bool highSpeed;

		public ADevices(Game game, AStorage storage)
		{
			mGame = game;
			this.storage = storage;
			license = new ALicense(this);
			advertisements.add(new AAdsStandIn());
		}

		/// <summary>
		/// The device's own id, made once and kept in the settings.
		/// </summary>
		public string getDeviceGuid()
		{
			string guid = storage.readString("guid", null);
			if (guid == null)
			{
				guid = Guid.NewGuid().ToString();
				storage.writeString("guid", guid);
			}
			return guid;
		}

		/// <summary>
		/// A desktop program may close itself, unlike a phone app.
		/// </summary>
		public bool isExitGame()
		{
			return true;
		}

		public void exitGame()
		{
			mGame.Exit();
		}

		public void runBrowser(string url)
		{
			mBrowser.open(url);
		}

		public void like()
		{
			mBrowser.like();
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
			license.loadSettings(storage);
		}

		public void saveSettings()
		{
			culture.saveSettings(storage);
			sound.saveSettings(storage);
			music.saveSettings(storage);
			vibration.saveSettings(storage);
			license.saveSettings(storage);
		}

		public void update(TimeSpan gameTime)
		{
			sound.update(gameTime);
			network.update();
		}
	}
}
