namespace Obbelia.SystemProgram.Devices.WEB {

	/// <summary>
	/// A request to the game's server. ANetworkWeb raises signal_completed or signal_error on the
	/// game's update thread; handlers receive the query itself and cast it to its own kind.
	/// </summary>
	public abstract class AQuery {

		// Types
		public delegate void eventCompleted(AQuery query);
		public delegate void eventError(string error, AQuery query);

		// Events
		public event eventCompleted signal_completed;
		public event eventError signal_error;

		// Methods
		protected AQuery() {
		}

		internal void raiseCompleted() {
			if (signal_completed != null) {
				signal_completed(this);
			}
		}

		internal void raiseError(string error) {
			if (signal_error != null) {
				signal_error(error, this);
			}
		}
	}
}
