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

		public ADevices(AStorage storage)
		{
			this.storage = storage;
		}

		public void loadContent(ContentManager content)
		{
			sound.loadContent(content);
		}

		public void loadSettings()
		{
			sound.loadSettings(storage);
		}

		public void saveSettings()
		{
			sound.saveSettings(storage);
		}

		public void update(TimeSpan gameTime)
		{
			sound.update(gameTime);
		}
	}
}
