using System.Collections.Generic;
using System.Globalization;

namespace Obbelia.SystemProgram.Devices.WEB {

	/// <summary>
	/// Flat string keys and values: the fields a command sends and the fields of the server's
	/// reply. Adding a key that is already there replaces its value.
	/// </summary>
	public class AWebParameters {

		private readonly Dictionary<string, string> mValues;

		// Methods
		public AWebParameters() {
			mValues = new Dictionary<string, string>();
		}

		internal AWebParameters(Dictionary<string, string> values) {
			mValues = new Dictionary<string, string>(values);
		}

		public void addString(string key, string value) {
			mValues[key] = value ?? string.Empty;
		}

		public void addInteger(string key, int value) {
			mValues[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The value under key, or defaultValue when the key is missing or null.
		/// </summary>
		public string keyString(string key, string defaultValue) {
			string value;
			if (mValues.TryGetValue(key, out value) && value != null) {
				return value;
			}
			return defaultValue;
		}

		/// <summary>
		/// The value under key read as a whole number, or defaultValue when it is missing or not a
		/// number.
		/// </summary>
		public int keyInteger(string key, int defaultValue) {
			string value;
			int result;
			if (mValues.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) {
				return result;
			}
			return defaultValue;
		}

		internal List<KeyValuePair<string, string>> copyValues() {
			return new List<KeyValuePair<string, string>>(mValues);
		}
	}
}
