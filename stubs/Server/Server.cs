// Stand-in for the game's own server (not available): accounts, values, ranks and recommendations kept in memory, served on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Server {
	public class GameServer {
		class Recommend { public string id, rc; public bool confirmed; }

		const string yes = "{\"r\":\"y\"}", no = "{\"r\":\"n\"}";
		readonly int port;
		readonly string filesFolder;
		readonly object gate = new object();
		readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
		readonly Dictionary<string, Dictionary<string, int>> data = new Dictionary<string, Dictionary<string, int>>();
		readonly Dictionary<string, int> plays = new Dictionary<string, int>();
		readonly List<Recommend> recommends = new List<Recommend>();
		readonly Dictionary<string, string> oldAccounts = new Dictionary<string, string>();
		readonly List<string[]> oldRecords = new List<string[]>();
		HttpListener listener;

		public GameServer(int port, string filesFolder, string seedFile = null) {
			this.port = port;
			this.filesFolder = filesFolder;
			if (seedFile == null) return;
			foreach (string line in File.ReadAllLines(seedFile)) {
				string s = line.Trim();
				if (s == "" || s.StartsWith("#")) continue;
				string[] parts = s.Split(',').Select(p => p.Trim()).ToArray();
				if (parts.Length >= 5) oldRecords.Add(parts);
			}
		}

		public string Url => "http://127.0.0.1:" + port + "/";

		public static int FreePort() {
			var tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			int free = ((IPEndPoint)tcp.LocalEndpoint).Port;
			tcp.Stop();
			return free;
		}

		public void Start() {
			var l = new HttpListener();
			l.Prefixes.Add(Url);
			l.Start();
			listener = l;
			new Thread(() => {
				while (true) {
					HttpListenerContext ctx;
					try { ctx = l.GetContext(); } catch { return; }
					ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
				}
			}) { IsBackground = true }.Start();
		}

		public void Stop() {
			if (listener == null) return;
			listener.Close();
			listener = null;
		}

		void Handle(HttpListenerContext ctx) {
			string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
			try {
				if (ctx.Request.HttpMethod == "GET" && path.StartsWith("files/")) {
					string name = Uri.UnescapeDataString(path.Substring(6));
					string file = Path.Combine(filesFolder, name);
					bool ok = name != "" && !name.Contains('/') && !name.Contains('\\') && !name.Contains("..") && File.Exists(file);
					Console.WriteLine("GET files/" + name + " -> " + (ok ? "ok" : "404"));
					if (ok) Send(ctx, 200, "application/octet-stream", File.ReadAllBytes(file));
					else Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
					return;
				}
				NameValueCollection form = ReadForm(ctx.Request);
				bool plain;
				string answer;
				lock (gate) answer = Call(path, form, out plain);
				string fields = string.Join("&", form.AllKeys.Select(k => k + "=" + form[k]));
				Console.WriteLine(path + " " + fields + " -> " + (answer == null ? "404" : answer.Length > 120 ? answer.Substring(0, 120) + "..." : answer));
				if (answer == null) Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("unknown method"));
				else Send(ctx, 200, plain ? "text/plain" : "application/json", Encoding.UTF8.GetBytes(answer));
			} catch (Exception e) {
				Console.WriteLine(path + " failed: " + e.Message);
				try { Send(ctx, 500, "text/plain", Encoding.UTF8.GetBytes("error")); } catch { }
			}
		}

		static void Send(HttpListenerContext ctx, int status, string type, byte[] bytes) {
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		static NameValueCollection ReadForm(HttpListenerRequest req) {
			string body;
			using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			return HttpUtility.ParseQueryString(body);
		}

		string Call(string method, NameValueCollection f, out bool plain) {
			plain = false;
			string id = f["id"] ?? "", pw = f["pw"] ?? "", rc = f["rc"] ?? "", key = f["key"] ?? "", nick = f["nick"] ?? "";
			string pass;
			int value;
			switch (method) {
				case "CreateID":
					if (id == "" || pw == "" || accounts.ContainsKey(id)) return no;
					accounts[id] = pw;
					return yes;
				case "LogIn":
					return accounts.TryGetValue(id, out pass) && pass == pw ? yes : no;
				case "SetRecommend":
					if (id == "" || rc == id || !accounts.ContainsKey(rc)) return no;
					if (!recommends.Any(r => r.id == id && r.rc == rc)) recommends.Add(new Recommend { id = id, rc = rc });
					return yes;
				case "SetData":
					if (id == "" || key == "" || !int.TryParse(f["value"], out value)) return no;
					if (!data.ContainsKey(id)) data[id] = new Dictionary<string, int>();
					data[id][key] = value;
					return yes;
				case "PlayLog":
					if (id == "") return no;
					plays[id] = plays.GetValueOrDefault(id) + 1;
					return yes;
				case "ConfirmRecommend":
					Recommend rec = recommends.FirstOrDefault(r => r.id == rc && r.rc == id && !r.confirmed);
					if (rec == null) return no;
					rec.confirmed = true;
					return yes;
				case "GetRank":
					if (!data.ContainsKey(id) || !data[id].TryGetValue(key, out value)) return no;
					return Row("rank", (1 + Ranked(key).TakeWhile(h => h.Key != id).Count()).ToString(), "total", Holders(key).Count().ToString());
				case "GetTopRank":
					int.TryParse(f["count"], out int count);
					return List(Ranked(key).Take(Math.Max(count, 0)).Select((h, i) => Row("rank", (i + 1).ToString(), "id", h.Key, "value", h.Value.ToString())));
				case "GetRecommendList":
					return List(recommends.Where(r => r.rc == id && !r.confirmed).Select(r => Row("rc", r.id)));
				case "GetDataAll":
					return List((data.GetValueOrDefault(id) ?? new Dictionary<string, int>()).Select(kv => Row("key", kv.Key, "value", kv.Value.ToString())));
				case "CreateAccount":
					plain = true;
					if (nick == "" || pw == "" || oldAccounts.ContainsKey(nick)) return "1";
					oldAccounts[nick] = pw;
					return "0";
				case "Login":
					plain = true;
					return oldAccounts.TryGetValue(nick, out pass) && pass == pw ? "0" : "1";
				case "GetTotalDataWithNick":
					return List(oldRecords.Where(r => r[0] == nick).Select(r => Row("nick", r[0], "theme", r[1], "stage", r[2], "lapTime", r[3], "medals", r[4])));
			}
			return null;
		}

		IEnumerable<KeyValuePair<string, int>> Holders(string key) {
			foreach (var player in data)
				if (player.Value.TryGetValue(key, out int v)) yield return new KeyValuePair<string, int>(player.Key, v);
		}

		// A rank is the place in this order: value high to low, then id.
		IEnumerable<KeyValuePair<string, int>> Ranked(string key) {
			return Holders(key).OrderByDescending(h => h.Value).ThenBy(h => h.Key, StringComparer.Ordinal);
		}

		static string List(IEnumerable<string> rows) {
			return "[" + string.Join(",", rows.Append(yes)) + "]";
		}

		static string Row(params string[] pairs) {
			var row = new Dictionary<string, string> { { "r", "y" } };
			for (int i = 0; i < pairs.Length; i += 2) row[pairs[i]] = pairs[i + 1];
			return System.Text.Json.JsonSerializer.Serialize(row);
		}
	}

	static class Program {
		static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			string folder = args.Length > 1 ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "files");
			var server = new GameServer(port, folder, args.Length > 2 ? args[2] : null);
			server.Start();
			Console.WriteLine("Server listening on " + server.Url);
			string line;
			while ((line = Console.ReadLine()) != null) {
				if (line.Trim() == "quit") {
					server.Stop();
					return;
				}
			}
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
