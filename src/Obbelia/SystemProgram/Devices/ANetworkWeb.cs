using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Obbelia.SystemProgram.Devices.WEB;

namespace Obbelia.SystemProgram.Devices {

	/// <summary>
	/// Talks to the game's server without blocking the game. send posts a command to
	/// authorization.url followed by the command's name, as form fields: the command's parameters
	/// and "guid", the device's guid. The server answers a flat JSON object of strings. Finished
	/// commands wait in a queue, and update, called once a frame, raises their signal_completed or
	/// signal_error on the game's thread. A failed connection, an answer other than 200 or a reply
	/// that is not such an object raise signal_error.
	/// </summary>
	public class ANetworkWeb {

		private const string GUID_FIELD = "guid";

		private class AFinished {
			public AWebCommand command;
			public AWebParameters result;
			public string error;
		}

		private static readonly HttpClient mClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly object mLock = new object();
		private readonly List<AFinished> mFinished = new List<AFinished>();

		/// <summary>
		/// Server address and device guid. Until it is set every command ends in signal_error.
		/// </summary>
		public AAuthorization authorization;

		// Methods
		public ANetworkWeb() {
		}

		public void send(AWebCommand command) {
			command.begin();

			AAuthorization auth = authorization;
			if (auth == null) {
				enqueue(command, null, "no authorization");
				return;
			}

			// The fields are copied here, on the game's thread, so the caller may change the
			// command's parameters while the request runs.
			List<KeyValuePair<string, string>> fields = command.parameters.copyValues();
			fields.Add(new KeyValuePair<string, string>(GUID_FIELD, auth.deviceGuid));

			Task.Run(() => post(command, auth.url + command.name, fields));
		}

		/// <summary>
		/// Raises the signals of the commands finished since the last call, in the order they
		/// finished. Call once a frame from the game's update.
		/// </summary>
		public void update() {
			AFinished[] finished;
			lock (mLock) {
				if (mFinished.Count == 0) {
					return;
				}
				finished = mFinished.ToArray();
				mFinished.Clear();
			}

			foreach (AFinished item in finished) {
				item.command.finish(item.result);
				if (item.error == null) {
					item.command.raiseCompleted();
				} else {
					item.command.raiseError(item.error);
				}
			}
		}

		private async Task post(AWebCommand command, string address, List<KeyValuePair<string, string>> fields) {
			try {
				using (FormUrlEncodedContent content = new FormUrlEncodedContent(fields))
				using (HttpResponseMessage response = await mClient.PostAsync(address, content).ConfigureAwait(false)) {
					string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (response.StatusCode != HttpStatusCode.OK) {
						enqueue(command, null, "HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase);
						return;
					}

					Dictionary<string, string> values = AJson.DeserializeObject<Dictionary<string, string>>(body);
					if (values == null) {
						enqueue(command, null, "empty reply");
						return;
					}
					enqueue(command, new AWebParameters(values), null);
				}
			} catch (Exception e) {
				enqueue(command, null, e.Message);
			}
		}

		private void enqueue(AWebCommand command, AWebParameters result, string error) {
			lock (mLock) {
				mFinished.Add(new AFinished { command = command, result = result, error = error });
			}
		}
	}
}
