using System;
using System.Globalization;

namespace Obbelia.SystemProgram.Devices {
	/// <summary>
	/// The interface language: the cultures the texts are written in, listed in a fixed order, and
	/// the one in use. The choice is kept in the settings under "culture"; with none kept, the
	/// system's language is used.
	/// </summary>
	public class ACulture {

		private static readonly string[] cNames = { "en-US", "ru-RU" };
		// Each name is shown in its own language.
		private static readonly string[] cDisplayNames = { "English", "Русский" };

		/// <summary>
		/// The UI culture the program started with, before any setCurrent.
		/// </summary>
		private readonly CultureInfo mSystem = CultureInfo.CurrentUICulture;
		/// <summary>
		/// The culture chosen by setCurrent or read from the settings; null while there is none.
		/// </summary>
		private string mCulture;

		public ACulture() {
		}

		// Properties
		public int count {
			get { return cNames.Length; }
		}

		// Methods
		public string getName(int index) {
			return cNames[index];
		}

		public string getDisplayName(int index) {
			return cDisplayNames[index];
		}

		/// <summary>
		/// The index of the culture named name (case is ignored), or -1 when it is not offered.
		/// </summary>
		public int find(string name) {
			if (name == null) return -1;
			for (int i = 0; i < cNames.Length; i++) {
				if (string.Equals(cNames[i], name, StringComparison.OrdinalIgnoreCase)) return i;
			}
			return -1;
		}

		/// <summary>
		/// The offered culture for a culture: itself when offered, else the one of the same
		/// language (ru-BY gives ru-RU), else null.
		/// </summary>
		private string match(CultureInfo culture) {
			int i = find(culture.Name);
			if (i >= 0) return cNames[i];
			string language = culture.TwoLetterISOLanguageName;
			for (i = 0; i < cNames.Length; i++) {
				if (cNames[i].StartsWith(language + "-", StringComparison.OrdinalIgnoreCase)) return cNames[i];
			}
			return null;
		}

		/// <summary>
		/// The offered culture whose texts are shown now: the current UI culture's own or that of
		/// its language, else "en-US", since the texts fall back to English.
		/// </summary>
		public string getCurrent() {
			string name = match(CultureInfo.CurrentUICulture);
			return name != null ? name : cNames[0];
		}

		public bool isCurrent(string name) {
			return string.Equals(getCurrent(), name, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The system's UI culture when it (or its language) is offered, else "en-US".
		/// </summary>
		public string defaultCulture() {
			string name = match(mSystem);
			return name != null ? name : cNames[0];
		}

		/// <summary>
		/// Makes name the UI and formatting culture of this thread and of threads started later.
		/// A name that is not offered, or that the runtime cannot build (invariant globalization),
		/// changes nothing. Texts already handed to widgets stay as they were.
		/// </summary>
		public void setCurrent(string name) {
			int i = find(name);
			if (i < 0) return;
			CultureInfo culture;
			try {
				culture = CultureInfo.GetCultureInfo(cNames[i]);
			}
			catch (CultureNotFoundException) {
				return;
			}
			mCulture = cNames[i];
			CultureInfo.CurrentUICulture = culture;
			CultureInfo.CurrentCulture = culture;
			CultureInfo.DefaultThreadCurrentUICulture = culture;
			CultureInfo.DefaultThreadCurrentCulture = culture;
		}

		public void loadSettings(AStorage settings) {
			// Reads and saves use the same "culture" key; an empty or unknown value keeps the
			// system's culture.
			string name = settings.readString("culture", string.Empty);
			if (find(name) >= 0) setCurrent(name);
		}

		public void saveSettings(AStorage settings) {
			// Nothing is written until a culture has been chosen, so the system's language is
			// followed until then.
			if (mCulture != null) settings.writeString("culture", mCulture);
		}
	}
}
