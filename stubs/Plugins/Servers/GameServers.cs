// Stands in for the game's servers (weather, configuration, more games, cross-promotion, statistics): an HTTP server on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// GET serves the sample files under Servers/files/&lt;host&gt;/&lt;path&gt;; POST keeps the posted form and answers "OK!".
/// Start sets GAME_SERVER_URL, through which WWW sends http://host/path to $GAME_SERVER_URL/host/path.
/// </summary>
public static class GameServers
{
	public class PostedForm
	{
		public Dictionary<string, string> fields;
	}

	/// <summary>
	/// Every form posted since the start, oldest first (lock it to read while the game runs).
	/// </summary>
	public static readonly List<PostedForm> ReceivedForms = new List<PostedForm>();
	public static string BaseUrl { get; private set; }
	static readonly string root = Path.Combine(AppContext.BaseDirectory, "Servers", "files") + Path.DirectorySeparatorChar;
	static HttpListener listener;

	public static string Start()
	{
		if (listener != null) return BaseUrl;
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		BaseUrl = string.Format("http://{0}:{1}", IPAddress.Loopback, port);
		listener = new HttpListener();
		listener.Prefixes.Add(BaseUrl + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start(listener);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", BaseUrl);
		return BaseUrl;
	}

	public static void Stop()
	{
		if (listener == null) return;
		listener.Close();
		listener = null;
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
	}

	static void Serve(object state)
	{
		HttpListener l = (HttpListener)state;
		while (l.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = l.GetContext(); }
			catch (Exception) { return; }
			try { Answer(ctx); }
			catch (Exception e) { Console.WriteLine("GameServers: " + e.Message); }
		}
	}

	static void Answer(HttpListenerContext ctx)
	{
		HttpListenerRequest req = ctx.Request;
		string path = Uri.UnescapeDataString(req.Url.AbsolutePath);
		byte[] body;
		if (req.HttpMethod == "POST")
		{
			string text;
			using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				fields[Decode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
			}
			lock (ReceivedForms) ReceivedForms.Add(new PostedForm { fields = fields });
			body = Encoding.UTF8.GetBytes("OK!");
		}
		else
		{
			string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
			bool found = file.StartsWith(root) && File.Exists(file);
			ctx.Response.StatusCode = found ? 200 : 404;
			body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
		}
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	static string Decode(string s)
	{
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}
}
