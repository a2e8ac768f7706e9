/*
 * Combines IADS providers in the order added: an ad is available if any provider has one, and show
 * uses the first provider that succeeds.
 */
using System.Collections.Generic;

namespace Obbelia.SystemProgram.Devices {

	public class AAdvertisements : IADS {

		private readonly List<IADS> mAds = new List<IADS>();

		// Methods
		public AAdvertisements() {
		}

		// Interfaces
		public void add(IADS ads) {
			mAds.Add(ads);
		}

		public bool isAdAvailable() {
			foreach(IADS iads in mAds) {
				if (iads.isAdAvailable()) return true;
			}

			return false;
		}

		/// <summary>
		/// Returns false when no provider shows an ad, including when none were added.
		/// </summary>
		public bool show(eventAds signal_completed) {
			foreach (IADS iads in mAds) {
				if (iads.show(signal_completed)) return true;
			}

			return false;
		}
	}
}
