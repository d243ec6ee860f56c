// The game server's web side for a test of what the game server's stand-in never gives (an HTTP error, an
// answer that is not JSON, an answer held back): an HttpListener on 127.0.0.1 (a free port) that the settings
// point at until it is disposed. It answers each POST with what the test says: a function of the path and body,
// or else the data given for the path (a plain success when none is) in NetworkMGR's envelope; it keeps the
// paths asked, and can hold its answers back.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using dalmeTra.BlueMarbleM.Client;

sealed class TestServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	readonly ConcurrentQueue<string> paths = new ConcurrentQueue<string>();
	readonly ConcurrentDictionary<string, string> answers = new ConcurrentDictionary<string, string>();
	readonly ManualResetEventSlim open = new ManualResetEventSlim(true);
	readonly Func<string, Tuple<int, byte[]>> answer;
	readonly string before = AppSettings.Instance.ConnectionAddress;

	public TestServer(Func<string, Tuple<int, byte[]>> answer = null)
	{
		this.answer = answer;
		string url = "http://127.0.0.1:" + FreePort() + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		AppSettings.Instance.ConnectionAddress = url;
		Task.Run(Serve);
	}

	public string[] Paths { get { return paths.ToArray(); } }

	/// <summary>The data object (JSON, ' for ") the server answers on that path from now on.</summary>
	public void Answer(string path, string data) { answers[path] = data.Replace('\'', '"'); }

	/// <summary>Holds the answers back (the requests stay in flight) until Release.</summary>
	public void Hold() { open.Reset(); }
	public void Release() { open.Set(); }

	public static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
			c.Request.InputStream.CopyTo(System.IO.Stream.Null);
			string path = c.Request.Url.AbsolutePath;
			paths.Enqueue(path);
			await Task.Run(() => open.Wait());
			Tuple<int, byte[]> reply = answer != null ? answer(path) : null;
			if (reply == null)
			{
				string data;
				if (!answers.TryGetValue(path, out data)) data = "{\"result\":\"Y\"}";
				reply = Tuple.Create(200, Encoding.UTF8.GetBytes("{\"success\":\"Y\",\"sequence\":1,\"resCode\":0,\"resMessage\":\"\",\"currentDate\":\"2030-01-02 03:04:05\",\"data\":" + data + "}"));
			}
			c.Response.StatusCode = reply.Item1;
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(reply.Item2, 0, reply.Item2.Length);
			c.Response.Close();
		}
	}

	public void Dispose()
	{
		open.Set();
		try { listener.Stop(); listener.Close(); } catch (Exception) { }
		AppSettings.Instance.ConnectionAddress = before;
	}
}
