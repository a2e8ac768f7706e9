// Stand-in for the game's server (the web levels' server that the game names
// http://game-server.example/api/). Not the real server: a small HTTP server on 127.0.0.1 that
// answers the commands the game sends (glb, snb.2, lve, add, edt, del, sap, vot) from levels it
// keeps in memory, and in a JSON file when one is given.
//
//   dotnet run --project stubs/GameServer -- [port] [levels.json]      (port defaults to 5055)
//
// Point the game at it with TELTEREN_SERVER_URL=http://127.0.0.1:<port>/
//
// Wire format: each command is a POST to <url><command> with form fields (the command's
// parameters and "guid", the device's guid). The answer is a flat JSON object of strings with
// "status" "OK" or "ERROR" (and "error"). Lists put each level under "0".."count-1" as
// '|'-separated fields:
//   glb, snb.2: id|likes|-dislikes|myRate|totalPlays|myPlays|myStars|map  (glb: the global levels,
//               snb.2: the levels players added); likes and dislikes leave out the caller's own
//               vote (myRate), which the game adds itself
//   lve:        id|creatorId|map  (the caller's own maps)
//   add (map) -> lid;  edt (lid, map), del (lid): only the caller's own maps
//   sap (lid, stars, wins, ...) -> count (total plays), stars (the caller's best)
//   vot (lid, vote) -> like, dislike, rate
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

namespace GameServer {

	public class Level {
		public int id { get; set; }
		public bool global { get; set; }
		public string creator { get; set; } = "";
		public string map { get; set; } = "";
		public int like { get; set; }
		public int dislike { get; set; }
		public int plays { get; set; }
		public Dictionary<string, int> votes { get; set; } = new Dictionary<string, int>();
		public Dictionary<string, int> myPlays { get; set; } = new Dictionary<string, int>();
		public Dictionary<string, int> myStars { get; set; } = new Dictionary<string, int>();
	}

	public class State {
		public int nextId { get; set; } = 2001;
		public List<string> users { get; set; } = new List<string>();
		public List<Level> levels { get; set; } = new List<Level>();
	}

	public static class Program {
		private static State mState;
		private static string mFile;

		public static int Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 5055;
			mFile = args.Length > 1 ? args[1] : null;
			mState = load();

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("GameServer stand-in listening on http://127.0.0.1:" + port + "/");

			while (true) {
				HttpListenerContext context = listener.GetContext();
				try {
					handle(context);
				} catch (Exception e) {
					Console.Error.WriteLine(e);
					try { reply(context, 500, new Dictionary<string, string> { ["status"] = "ERROR", ["error"] = e.Message }); } catch { }
				}
			}
		}

		private static State load() {
			if (mFile != null && File.Exists(mFile)) {
				return JsonSerializer.Deserialize<State>(File.ReadAllText(mFile));
			}
			State state = new State();
			// Two boards of the campaign (levels 1 and 3) as the global list.
			state.levels.Add(new Level { id = 1001, global = true, like = 3, dislike = -1, plays = 12,
				map = "#######.####..##.####.#.######$.######.#.###..##.###.########" });
			state.levels.Add(new Level { id = 1002, global = true, like = 1, dislike = 0, plays = 4,
				map = "#######...###..#.###..#..###..#..###..#..##.#$..##..#.###..##" });
			return state;
		}

		private static void save() {
			if (mFile != null) {
				File.WriteAllText(mFile, JsonSerializer.Serialize(mState, new JsonSerializerOptions { WriteIndented = true }));
			}
		}

		private static void handle(HttpListenerContext context) {
			HttpListenerRequest request = context.Request;
			string command = request.Url.AbsolutePath.TrimEnd('/');
			command = command.Substring(command.LastIndexOf('/') + 1);
			Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath);
			if (request.HttpMethod != "POST") {
				reply(context, 405, new Dictionary<string, string> { ["status"] = "ERROR", ["error"] = "POST only" });
				return;
			}

			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			var form = HttpUtility.ParseQueryString(body);
			string guid = form["guid"] ?? "";

			Dictionary<string, string> answer;
			switch (command) {
				case "glb": answer = list(mState.levels.Where(l => l.global), guid); break;
				case "snb.2": answer = list(mState.levels.Where(l => !l.global), guid); break;
				case "lve": answer = listOwn(guid); break;
				case "add": answer = add(guid, form["map"]); break;
				case "edt": answer = edit(guid, form["lid"], form["map"]); break;
				case "del": answer = delete(guid, form["lid"]); break;
				case "sap": answer = result(guid, form); break;
				case "vot": answer = vote(guid, form["lid"], form["vote"]); break;
				default:
					reply(context, 404, new Dictionary<string, string> { ["status"] = "ERROR", ["error"] = "unknown command " + command });
					return;
			}
			reply(context, 200, answer);
		}

		private static void reply(HttpListenerContext context, int code, Dictionary<string, string> answer) {
			byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
			context.Response.StatusCode = code;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private static Dictionary<string, string> ok() {
			return new Dictionary<string, string> { ["status"] = "OK" };
		}

		private static Dictionary<string, string> error(string text) {
			return new Dictionary<string, string> { ["status"] = "ERROR", ["error"] = text };
		}

		private static int get(Dictionary<string, int> values, string guid) {
			int value;
			return values.TryGetValue(guid, out value) ? value : 0;
		}

		private static Dictionary<string, string> list(IEnumerable<Level> levels, string guid) {
			Dictionary<string, string> answer = ok();
			int count = 0;
			foreach (Level l in levels) {
				int myRate = get(l.votes, guid);
				answer[count.ToString()] = string.Join("|", l.id, l.like - Math.Max(myRate, 0), l.dislike - Math.Min(myRate, 0), myRate,
					l.plays, get(l.myPlays, guid), get(l.myStars, guid), l.map);
				count++;
			}
			answer["count"] = count.ToString();
			return answer;
		}

		private static Dictionary<string, string> listOwn(string guid) {
			Dictionary<string, string> answer = ok();
			int count = 0;
			foreach (Level l in mState.levels.Where(l => !l.global && l.creator == guid)) {
				answer[count.ToString()] = string.Join("|", l.id, userId(guid), l.map);
				count++;
			}
			answer["count"] = count.ToString();
			return answer;
		}

		private static int userId(string guid) {
			int index = mState.users.IndexOf(guid);
			if (index < 0) {
				mState.users.Add(guid);
				index = mState.users.Count - 1;
			}
			return index + 1;
		}

		private static Level find(string lid) {
			int id;
			return int.TryParse(lid, out id) ? mState.levels.FirstOrDefault(l => l.id == id) : null;
		}

		private static Level findOwn(string guid, string lid) {
			Level level = find(lid);
			return level != null && !level.global && level.creator == guid ? level : null;
		}

		private static bool validMap(string map) {
			return !string.IsNullOrEmpty(map) && map.IndexOf('|') < 0;
		}

		private static Dictionary<string, string> add(string guid, string map) {
			if (!validMap(map)) return error("bad map");
			Level level = new Level { id = mState.nextId++, creator = guid, map = map };
			userId(guid);
			mState.levels.Add(level);
			save();
			Dictionary<string, string> answer = ok();
			answer["lid"] = level.id.ToString();
			return answer;
		}

		private static Dictionary<string, string> edit(string guid, string lid, string map) {
			Level level = findOwn(guid, lid);
			if (level == null) return error("no such map of yours");
			if (!validMap(map)) return error("bad map");
			level.map = map;
			save();
			return ok();
		}

		private static Dictionary<string, string> delete(string guid, string lid) {
			Level level = findOwn(guid, lid);
			if (level == null) return error("no such map of yours");
			mState.levels.Remove(level);
			save();
			return ok();
		}

		private static Dictionary<string, string> result(string guid, System.Collections.Specialized.NameValueCollection form) {
			Level level = find(form["lid"]);
			if (level == null) return error("no such level");
			int stars, wins;
			int.TryParse(form["stars"], out stars);
			int.TryParse(form["wins"], out wins);
			level.plays++;
			level.myPlays[guid] = get(level.myPlays, guid) + 1;
			if (wins == 1 && stars > get(level.myStars, guid)) {
				level.myStars[guid] = stars;
			}
			save();
			Dictionary<string, string> answer = ok();
			answer["count"] = level.plays.ToString();
			answer["stars"] = get(level.myStars, guid).ToString();
			return answer;
		}

		private static Dictionary<string, string> vote(string guid, string lid, string text) {
			Level level = find(lid);
			int value;
			if (level == null) return error("no such level");
			if (!int.TryParse(text, out value)) return error("bad vote");
			value = Math.Sign(value);
			// A new vote replaces the caller's earlier one. Dislikes are the sum of the -1 votes, a
			// negative number, which the game shows negated.
			int old = get(level.votes, guid);
			if (old > 0) level.like--;
			if (old < 0) level.dislike++;
			if (value > 0) level.like++;
			if (value < 0) level.dislike--;
			level.votes[guid] = value;
			save();
			Dictionary<string, string> answer = ok();
			answer["like"] = level.like.ToString();
			answer["dislike"] = level.dislike.ToString();
			answer["rate"] = value.ToString();
			return answer;
		}
	}
}
