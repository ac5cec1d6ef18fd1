// Stand-in for the game's server, written for this project: a small HTTP server on 127.0.0.1 that answers the game's backend client (v1.BackendHandler) from what earlier requests stored and what the user gives in the data folder (scores.json, campaigns/<decisionPoint>.json, location.json, server.json); every answer has a Date header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Routes (JSON bodies; the caller is the user named by the USER-ID header):
/// GET /status; POST /users/login {socialId, name, firstName} -> {userId, userItemId, accessToken};
/// POST /activities {type, params[]} (finishLevel "level","score" keeps the best score);
/// POST /scores/friends {ids[]} -> {friendScoreList[{levelID, friendScores[{facebookID, score}]}]};
/// POST /messages {type, to[], levelId} -> {sent[{facebookId, lastSendingTime}]};
/// GET /messages/sent?type=T -> {sent[...]} (latest per friend); GET /messages/inbox -> {messages[{from, type, levelId, time}]};
/// GET /json -> the location in the data folder's location.json (404 while none);
/// POST /engage {decisionPoint} -> the data folder's campaigns/{decisionPoint}.json ({"parameters":{}}, no campaign, while none).
/// The players' best scores start from the data folder's scores.json ({"playerId": {"level": score}}).
/// The data folder's server.json, read at each request: while it holds "maintenance" (the retry time text), every request
/// answers 503 with {"error":"maintenance", "retryTime": ...}; a request whose VERSION header is below its "minimumVersion" answers 426.
/// </summary>
public class GameServer
{
	class User
	{
		public string Id;
		public string Name;
		public string FirstName;
		public int ItemId;
		public string AccessToken;
		public Dictionary<int, int> BestScores = new Dictionary<int, int>();
		public List<JObject> Activities = new List<JObject>();
	}

	class Message
	{
		public string From;
		public string To;
		public string Type;
		public int LevelId;
		public DateTime Time;
	}

	public static GameServer Current { get; private set; }

	public int RequestCount { get; private set; }

	readonly HttpListener listener = new HttpListener();
	readonly object gate = new object();
	readonly Dictionary<string, User> users = new Dictionary<string, User>();
	readonly List<Message> messages = new List<Message>();
	JObject location;

	public int Port { get; private set; }

	/// <summary>Starts the server on 127.0.0.1 at the port of the given address (GameConfig.ServerAddress).</summary>
	public static GameServer Start(string address)
	{
		return Start(new Uri(address).Port);
	}

	public static GameServer Start(int port)
	{
		if (Current != null)
			Current.Stop();
		GameServer server = new GameServer();
		server.Port = port;
		foreach (KeyValuePair<string, Dictionary<int, int>> scores in UserFiles.Read<Dictionary<string, Dictionary<int, int>>>("scores.json") ?? new Dictionary<string, Dictionary<int, int>>())
			server.users[scores.Key] = new User { Id = scores.Key, ItemId = server.users.Count + 1, AccessToken = Guid.NewGuid().ToString("N"), BestScores = scores.Value };
		server.location = UserFiles.Read<JObject>("location.json");
		server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.listener.Start();
		Current = server;
		Task.Run(server.Loop);
		return server;
	}

	public void Stop()
	{
		if (Current == this)
			Current = null;
		try
		{
			listener.Stop();
			listener.Close();
		}
		catch (ObjectDisposedException)
		{
		}
	}

	async Task Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync().ConfigureAwait(false);
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Reply(context, 500, new JObject { ["error"] = e.Message });
			}
		}
	}

	void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string method = request.Headers["X-HTTP-METHOD-OVERRIDE"] ?? request.HttpMethod;
		string path = request.Url.AbsolutePath.TrimEnd('/');
		string body;
		using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			body = reader.ReadToEnd();
		JObject json = string.IsNullOrWhiteSpace(body) || !body.TrimStart().StartsWith("{") ? new JObject() : JObject.Parse(body);
		string userId = request.Headers["USER-ID"];

		lock (gate)
		{
			RequestCount++;
			JObject settings = UserFiles.Read<JObject>("server.json") ?? new JObject();
			if (settings["maintenance"] != null)
			{
				Reply(context, 503, new JObject { ["error"] = "maintenance", ["retryTime"] = settings["maintenance"] });
				return;
			}
			Version least, sent;
			if (Version.TryParse((string)settings["minimumVersion"], out least) && Version.TryParse(request.Headers["VERSION"], out sent) && sent < least)
			{
				Reply(context, 426, new JObject { ["error"] = "upgrade required", ["minimumVersion"] = least.ToString() });
				return;
			}
			User user = userId != null && users.ContainsKey(userId) ? users[userId] : null;
			switch (method + " " + path)
			{
				case "GET /status":
					Reply(context, 200, new JObject { ["status"] = "ok", ["users"] = users.Count, ["requests"] = RequestCount });
					return;
				case "POST /users/login":
					if (string.IsNullOrEmpty((string)json["socialId"]))
						Reply(context, 400, new JObject { ["error"] = "socialId missing" });
					else
						Reply(context, 200, Login(json));
					return;
				case "POST /engage":
					Reply(context, 200, UserFiles.Read<JObject>(Path.Combine("campaigns", (string)json["decisionPoint"] + ".json")) ?? new JObject { ["parameters"] = new JObject() });
					return;
				case "GET /json":
					if (location == null)
						Reply(context, 404, new JObject { ["error"] = "no location stored" });
					else
						Reply(context, 200, location);
					return;
			}
			if (user == null)
			{
				Reply(context, 401, new JObject { ["error"] = "unknown user" });
				return;
			}
			if (request.Headers["ACCESS-TOKEN"] != user.AccessToken)
			{
				Reply(context, 401, new JObject { ["error"] = "bad access token" });
				return;
			}
			switch (method + " " + path)
			{
				case "POST /activities":
					Reply(context, 200, AddActivity(user, json));
					return;
				case "POST /scores/friends":
					Reply(context, 200, FriendScores(json));
					return;
				case "POST /messages":
					Reply(context, 200, SendMessages(user, json));
					return;
				case "GET /messages/sent":
					Reply(context, 200, new JObject { ["sent"] = Sent(user, request.QueryString["type"]) });
					return;
				case "GET /messages/inbox":
					Reply(context, 200, new JObject { ["messages"] = new JArray(messages.Where(m => m.To == user.Id).Select(m => new JObject { ["from"] = m.From, ["type"] = m.Type, ["levelId"] = m.LevelId, ["time"] = m.Time.ToString("o") })) });
					return;
			}
			Reply(context, 404, new JObject { ["error"] = "no route " + method + " " + path });
		}
	}

	JObject Login(JObject json)
	{
		string socialId = (string)json["socialId"];
		User user;
		if (!users.TryGetValue(socialId, out user))
		{
			user = new User { Id = socialId, ItemId = users.Count + 1 };
			users[socialId] = user;
		}
		user.Name = (string)json["name"] ?? user.Name;
		user.FirstName = (string)json["firstName"] ?? user.FirstName;
		user.AccessToken = Guid.NewGuid().ToString("N");
		return new JObject { ["userId"] = user.Id, ["userItemId"] = user.ItemId.ToString(), ["accessToken"] = user.AccessToken, ["name"] = user.Name };
	}

	JObject AddActivity(User user, JObject json)
	{
		user.Activities.Add(json);
		string type = (string)json["type"];
		JArray parameters = json["params"] as JArray;
		if (type == "finishLevel" && parameters != null && parameters.Count >= 2)
		{
			int level = int.Parse((string)parameters[0]);
			int score = int.Parse((string)parameters[1]);
			int best;
			if (!user.BestScores.TryGetValue(level, out best) || score > best)
				user.BestScores[level] = score;
		}
		return new JObject { ["activities"] = user.Activities.Count };
	}

	JObject FriendScores(JObject json)
	{
		List<string> ids = json["ids"] != null ? json["ids"].Select(t => (string)t).ToList() : new List<string>();
		JArray list = new JArray();
		IEnumerable<User> friends = ids.Where(users.ContainsKey).Select(id => users[id]).ToList();
		foreach (int level in friends.SelectMany(f => f.BestScores.Keys).Distinct().OrderBy(l => l))
		{
			list.Add(new JObject
			{
				["levelID"] = level,
				["friendScores"] = new JArray(friends.Where(f => f.BestScores.ContainsKey(level)).OrderByDescending(f => f.BestScores[level])
					.Select(f => new JObject { ["facebookID"] = f.Id, ["score"] = f.BestScores[level] })),
			});
		}
		return new JObject { ["friendScoreList"] = list };
	}

	JObject SendMessages(User user, JObject json)
	{
		string type = (string)json["type"];
		int levelId = json["levelId"] != null ? (int)json["levelId"] : 0;
		DateTime now = DateTime.UtcNow;
		foreach (JToken to in json["to"] as JArray ?? new JArray())
			messages.Add(new Message { From = user.Id, To = (string)to, Type = type, LevelId = levelId, Time = now });
		return new JObject { ["sent"] = Sent(user, type) };
	}

	// The latest message of the type sent to each friend.
	JArray Sent(User user, string type)
	{
		return new JArray(messages.Where(m => m.From == user.Id && (type == null || m.Type == type)).GroupBy(m => m.To)
			.Select(g => new JObject { ["facebookId"] = g.Key, ["lastSendingTime"] = g.Max(m => m.Time).ToString("o") }));
	}

	static void Reply(HttpListenerContext context, int status, JObject body)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
		HttpListenerResponse response = context.Response;
		response.StatusCode = status;
		response.ContentType = "application/json";
		response.Headers["Date"] = DateTime.UtcNow.ToString("r");
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.Close();
	}
}
