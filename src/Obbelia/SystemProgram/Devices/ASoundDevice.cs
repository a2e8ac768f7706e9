/*
 * Loads every sound named in AFrameworkSettings.sounds and plays it on request while enabled, with
 * the enabled flag stored under the key "sound". play starts a new playback on each call, so
 * copies can overlap, while playOne reuses one instance per name and skips the call while that
 * instance is still playing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Obbelia.SystemProgram.Devices {
	public class ASoundDevice {

		private bool mEnabled = true;
		private Dictionary<string, SoundEffect> mSounds = new Dictionary<string, SoundEffect>();
		/// <summary>
		/// Holds one instance per name, created at load time, so playOne can check its playback
		/// state.
		/// </summary>
		private Dictionary<string, SoundEffectInstance> mSoundsOne = new Dictionary<string, SoundEffectInstance>();

		// Methods
		public ASoundDevice() {
		}

		// Properties
		public bool enabled {
			get { return mEnabled; }
			set {
				mEnabled = value;
			}
		}

		// Methods
		public void loadContent(ContentManager content) {
			foreach (string sn in AFrameworkSettings.sounds)
				loadSound(sn, content);
		}

		private void loadSound(string name, ContentManager content) {
			// Paths are under the content folder's Sound directory; loading a name again replaces
			// both entries.
			SoundEffect soundEffect = content.Load<SoundEffect>("Sound\\" + name);
			SoundEffectInstance soundEffectOne = soundEffect.CreateInstance();
			mSounds[name] = soundEffect;
			mSoundsOne[name] = soundEffectOne;
		}

		public void play(SoundEffect sound) {
			if (!mEnabled || sound == null) return;
			sound.Play();
		}

		public void play(string name) {
			// Names that were never loaded are ignored.
			if (!mEnabled || !mSounds.ContainsKey(name)) return;
			mSounds[name].Play();
		}

		public void playOne(string name) {
			if (!mEnabled || !mSoundsOne.ContainsKey(name)) return;
			SoundEffectInstance soundEffectInstance = mSoundsOne[name];
			if (soundEffectInstance.State == SoundState.Playing) return;
			soundEffectInstance.Play();
		}

		public void update(TimeSpan gameTime) {
		}

		public void loadSettings(AStorage settings) {
			// Keeps the current value as the default when nothing is stored.
			mEnabled = settings.readBoolean("sound", mEnabled);
		}

		public void saveSettings(AStorage settings) {
			settings.writeBoolean("sound", mEnabled);
		}
	}
}
