using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Obbelia.SystemProgram.Devices {
	/// <summary>
	/// Background music: one track at a time, looped, loaded from the "Music" content folder.
	/// </summary>
	public class AMusicDevice {

		private bool mEnabled = true;
		private ContentManager mContent;
		private string mTrack;
		private SoundEffectInstance mPlaying;

		public bool enabled {
			get { return mEnabled; }
			set {
				mEnabled = value;
				play();
			}
		}

		public void loadContent(ContentManager content) {
			mContent = content;
		}

		/// <summary>
		/// The track plays over and over; asking for the one already playing changes nothing.
		/// </summary>
		public void playRepeat(string name) {
			if (name == mTrack && mPlaying != null) return;
			mTrack = name;
			play();
		}

		private void play() {
			if (mPlaying != null) {
				mPlaying.Stop();
				mPlaying = null;
			}
			if (!mEnabled || mTrack == null || mContent == null) return;
			mPlaying = mContent.Load<SoundEffect>("Music\\" + mTrack).CreateInstance();
			mPlaying.IsLooped = true;
			mPlaying.Play();
		}

		public void loadSettings(AStorage settings) {
			mEnabled = settings.readBoolean("music", mEnabled);
		}

		public void saveSettings(AStorage settings) {
			settings.writeBoolean("music", mEnabled);
		}
	}
}
