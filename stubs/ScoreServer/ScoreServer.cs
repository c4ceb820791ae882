// Stand-in for the game's score server (it can't be had here): it listens on localhost:3000 and
// keeps in memory each player's best score by id.
//   GET /api/1/pigeonsimulator/{id}/{name}/{score}/{platform}  records a score
//   GET /api/pigeonsimulator/{n}  answers {"game":{"hash":[{"name":..,"score":..},..]}}, the n best, highest first
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public static class ScoreServer
{
	public static void Main(string[] args)
	{
		string prefix = args.Length > 0 ? args[0] : "http://localhost:3000/";
		Start(prefix);
		Console.WriteLine("score server listening on " + prefix);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(string prefix)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		var best = new Dictionary<string, KeyValuePair<string, int>>();
		new Thread(() =>
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
				string answer;
				int number;
				KeyValuePair<string, int> old;
				if (path.Length == 7 && path[0] == "api" && path[2] == "pigeonsimulator" && int.TryParse(path[5], out number))
				{
					if (!best.TryGetValue(path[3], out old) || number > old.Value) best[path[3]] = new KeyValuePair<string, int>(path[4], number);
					answer = "{\"ok\":true}";
				}
				else if (path.Length == 3 && path[0] == "api" && path[1] == "pigeonsimulator" && int.TryParse(path[2], out number))
				{
					var hash = best.Values.OrderByDescending(s => s.Value).Take(number).Select(s => new { name = s.Key, score = s.Value });
					answer = JsonSerializer.Serialize(new { game = new { hash } });
				}
				else
				{
					context.Response.StatusCode = 404;
					answer = "{\"error\":\"not found\"}";
				}
				byte[] body = Encoding.UTF8.GetBytes(answer);
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}
}
