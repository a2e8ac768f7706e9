/*
 * Holds a device reference and answers license queries with fixed values: no trial, no premium
 * purchase, and a constant caption.
 */
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.SystemProgram.License
{
	public class ALicense
	{
		private readonly ADevices mDevice;

		public ALicense(ADevices device)
		{
			mDevice = device;
		}

		#region Тестирование

		public bool isTrial() { return false; }

		#endregion

		#region Без рекламы

		public bool isBuyPremium() { return false;  }

		/// <summary>
		/// This method is empty, as are loadSettings and saveSettings, so none of them changes any
		/// state.
		/// </summary>
		public void buyPremium()
		{

		}

		public string premiumCaption
		{
			get { return "Без рекламы"; }
		}

		#endregion

		public void loadSettings(AStorage settings)
		{
		}

		public void saveSettings(AStorage settings)
		{
		}
	}
}
