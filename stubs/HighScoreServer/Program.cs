// A small working replacement of the game's online high-score server, which can't be had here: players and
// scores kept in memory, served on localhost by the protocol that the game's iXHighScoreBinding speaks.
// Usage: HighScoreServer [port] [secret key]   (defaults: the game's binding's, 8099 and its key)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class HighScoreServer
{
	public const int DefaultPort = 8099;
	public const string DefaultKey = "paddleAndBricks";

	readonly string _key;
	readonly HttpListener _listener = new HttpListener();
	readonly HashSet<string> _players = new HashSet<string>();
	readonly List<(string name, int score, string mode, DateTime day)> _scores = new List<(string, int, string, DateTime)>();

	public HighScoreServer (int port, string key)
	{
		_key = key;
		_listener.Prefixes.Add($"http://localhost:{port}/");
		_listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
		new HighScoreServer(port, args.Length > 1 ? args[1] : DefaultKey);
		Console.WriteLine($"high-score server on http://localhost:{port}/");
		Thread.Sleep(Timeout.Infinite);
	}

	public void Stop () => _listener.Close();

	void Serve ()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = _listener.GetContext();
			}
			catch (HttpListenerException)
			{
				return;
			}
			byte[] reply = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString));
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(reply);
			context.Response.Close();
		}
	}

	public string Answer (string method, NameValueCollection q)
	{
		lock (_scores)
		{
			string name = q["name"] ?? "", mode = q["mode"];
			switch (method)
			{
				case "postPlayerName":
					if (name == "")
						return "ERROR;empty name";
					return _players.Add(name) ? "OK" : "ERROR;name taken";
				case "postPlayerScore":
					if (!_players.Contains(name))
						return "ERROR;unknown player";
					if (!int.TryParse(q["score"], out int score))
						return "ERROR;score is not an integer";
					string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(name + q["score"] + _key)));
					if (q["hash"] != hash)
						return "ERROR;wrong hash";
					_scores.Add((name, score, mode, DateTime.Today));
					return "OK";
				case "getGlobalPlayerRank":
				case "getActualPlayerRank":
					string row = Rows(mode, method == "getActualPlayerRank").FirstOrDefault(r => r.Split(';')[1] == name);
					return row ?? "ERROR;no score for this player";
				case "getGlobalTOPX":
				case "getActualTOPX":
					if (!int.TryParse(q["max"], out int max))
						return "ERROR;max is not an integer";
					return string.Concat(Rows(mode, method == "getActualTOPX").Take(max));
				default:
					return "ERROR;unknown method";
			}
		}
	}

	// One row a player, his best score in this mode, best first: position;name;score;date;mode;
	// "Actual" lists count only the scores posted on the server's current day.
	IEnumerable<string> Rows (string mode, bool todayOnly) =>
		_scores.Where(s => s.mode == mode && (!todayOnly || s.day == DateTime.Today))
			.GroupBy(s => s.name)
			.Select(g => g.OrderByDescending(s => s.score).First())
			.OrderByDescending(s => s.score)
			.Select((s, i) => $"{i + 1};{s.name};{s.score};{s.day:yyyy-MM-dd};{s.mode};");
}
