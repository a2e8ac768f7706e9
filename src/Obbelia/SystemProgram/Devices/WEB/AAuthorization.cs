using System;

namespace Obbelia.SystemProgram.Devices.WEB {

	/// <summary>
	/// The server's address and this device's guid, which goes with every command. The environment
	/// variable TELTEREN_SERVER_URL, when set, replaces the address given (e.g. a stand-in server on
	/// this machine).
	/// </summary>
	public class AAuthorization {

		public const string SERVER_URL_VARIABLE = "TELTEREN_SERVER_URL";

		public readonly string url;
		public readonly string deviceGuid;

		// Methods
		public AAuthorization(string url, string deviceGuid) {
			string overrideUrl = Environment.GetEnvironmentVariable(SERVER_URL_VARIABLE);
			if (!string.IsNullOrEmpty(overrideUrl)) {
				url = overrideUrl;
			}
			if (!url.EndsWith("/")) {
				url += "/";
			}

			this.url = url;
			this.deviceGuid = deviceGuid ?? string.Empty;
		}
	}
}
