// Stand-in for the game's ranking server (the Yudora_*.php pages that WebApi posts to): a small HTTP
// server on 127.0.0.1 that keeps the posted records in memory and answers from them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading;
using System.Web;

public class RankingServer : IDisposable
{
	public const int DefaultPort = 8765;
	public const int TopCount = 30;			// UI_RANK has 30 rows
	public const int AroundCount = 5;		// rows above and below the player in getRankingMy

	class Record
	{
		public long Id;
		public string Name = "", Party = "", Tutorial = "", BossKill = "", Kakin = "";
		public long Score, BattlePower;
	}

	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<long, Record> records = new Dictionary<long, Record>();
	long lastId;
	Thread thread;

	public int Port { get; private set; }
	// host:port for the setting YUDORA_RANKING
	public string Address { get { return "127.0.0.1:" + Port; } }
	// the number Yudora_VarSend.php answers
	public int Version { get; set; } = 1;
	// each request and its answer is written here when set
	public TextWriter Log { get; set; }

	// port 0 takes a free loopback port
	public RankingServer(int port = DefaultPort)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static void Main(string[] args)
	{
		RankingServer server = new RankingServer(args.Length > 0 ? int.Parse(args[0]) : DefaultPort);
		server.Log = Console.Out;
		server.Start();
		Console.WriteLine("Ranking server listening on http://" + server.Address + "/ (YUDORA_RANKING=" + server.Address + ")");
		Thread.Sleep(Timeout.Infinite);
	}

	public RankingServer Start()
	{
		listener.Start();
		thread = new Thread(Serve) { IsBackground = true, Name = "RankingServer" };
		thread.Start();
		return this;
	}

	public void Stop()
	{
		if (!listener.IsListening) return;
		listener.Stop();
		thread.Join();
	}

	public void Dispose()
	{
		Stop();
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				return;
			}
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				if (Log != null) Log.WriteLine("error: " + e.Message);
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}

	void Handle(HttpListenerContext context)
	{
		string body;
		using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
		{
			body = reader.ReadToEnd();
		}
		string page = context.Request.Url.AbsolutePath;
		page = page.Substring(page.LastIndexOf('/') + 1);
		string answer = Answer(page, HttpUtility.ParseQueryString(body));

		HttpListenerResponse response = context.Response;
		if (answer == null)
		{
			response.StatusCode = 404;
			answer = "Not Found";
		}
		if (Log != null) Log.WriteLine(page + " " + body.Replace("\0", "") + " -> " + answer);
		byte[] bytes = Encoding.UTF8.GetBytes(answer);
		response.ContentType = answer.StartsWith("[") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
		response.Close();
	}

	string Answer(string page, NameValueCollection form)
	{
		lock (records)
		{
			switch (page)
			{
				case "Yudora_TestRanking.php":
					return "OK";
				case "Yudora_VarSend.php":
					return Version.ToString();
				case "Yudora_idCreate.php":
				{
					Record record = new Record { Id = ++lastId };
					Fill(record, form);
					records[record.Id] = record;
					return record.Id.ToString();
				}
				case "Yudora_postRanking.php":
				{
					Record record;
					if (!records.TryGetValue(Number(form["Id"], -1), out record))
					{
						return "-1/" + records.Count;
					}
					Fill(record, form);
					return (Ranked().IndexOf(record) + 1) + "/" + records.Count;
				}
				case "Yudora_getRanking.php":
					return Json(Ranked().Take(TopCount));
				case "Yudora_getRankingMy.php":
				{
					List<Record> ranked = Ranked();
					int me = ranked.FindIndex(r => r.Id == Number(form["id"], -1));
					if (me < 0) return Json(new Record[0]);
					int from = Math.Max(0, me - AroundCount);
					return Json(ranked.GetRange(from, Math.Min(ranked.Count, me + AroundCount + 1) - from));
				}
			}
			return null;
		}
	}

	static void Fill(Record record, NameValueCollection form)
	{
		record.Name = form["Name"] ?? "";
		record.Party = form["Party"] ?? "";
		record.Score = Number(form["Score"], 0);
		record.BattlePower = Number(form["BattlePower"], 0);
		record.Tutorial = form["Tutorial"] ?? "";
		record.BossKill = form["BossKill"] ?? "";
		record.Kakin = form["Kakin"] ?? "";
	}

	static long Number(string text, long otherwise)
	{
		long n;
		return long.TryParse(text, out n) ? n : otherwise;
	}

	// highest score first; equal scores in the order the ids were made
	List<Record> Ranked()
	{
		return records.Values.OrderByDescending(r => r.Score).ThenBy(r => r.Id).ToList();
	}

	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };

	static string Json(IEnumerable<Record> list)
	{
		return JsonSerializer.Serialize(list.Select(r => new Dictionary<string, string>
		{
			{ "Id", r.Id.ToString() },
			{ "Name", r.Name },
			{ "Party", r.Party },
			{ "Score", r.Score.ToString() },
			{ "BattlePower", r.BattlePower.ToString() }
		}), jsonOptions);
	}
}
