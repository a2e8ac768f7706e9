namespace Obbelia.SystemProgram.Devices.WEB {

	/// <summary>
	/// A named server command with its parameters. ANetworkWeb.send posts it to the server address
	/// followed by the name; the reply lands in result, which stays null after an error. A command
	/// may be sent again once it has finished.
	/// </summary>
	public class AWebCommand : AQuery {

		private readonly string mName;
		private readonly AWebParameters mParameters = new AWebParameters();
		private AWebParameters mResult;
		private bool mExecute;

		/// <summary>
		/// Free slot for the caller, e.g. the callback to run when the command finishes.
		/// </summary>
		public object userData;

		// Methods
		public AWebCommand(string commandName) {
			mName = commandName;
		}

		// Properties
		internal string name {
			get { return mName; }
		}

		public AWebParameters parameters {
			get { return mParameters; }
		}

		public AWebParameters result {
			get { return mResult; }
		}

		/// <summary>
		/// True from send until its signal has been raised.
		/// </summary>
		public bool isExecute() {
			return mExecute;
		}

		internal void begin() {
			mExecute = true;
			mResult = null;
		}

		internal void finish(AWebParameters result) {
			mExecute = false;
			mResult = result;
		}
	}
}
