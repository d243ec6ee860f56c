// The game server's web side for a test: an HttpListener on 127.0.0.1 (a free port) that the settings point
// at. It answers each POST with what the test says: a function of the path and body, or else the data given
// for the path (a plain success when none is) in NetworkMGR's envelope; it keeps what came, and can hold
// its answers back.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;

sealed class TestServer : IDisposable
{
	public sealed class Request { public string Method, Path; public JObject Body; }

	readonly HttpListener listener = new HttpListener();
	readonly ConcurrentQueue<Request> requests = new ConcurrentQueue<Request>();
	readonly ConcurrentDictionary<string, string> answers = new ConcurrentDictionary<string, string>();
	readonly ManualResetEventSlim open = new ManualResetEventSlim(true);
	readonly Func<string, JObject, Tuple<int, byte[]>> answer;

	public TestServer(Func<string, JObject, Tuple<int, byte[]>> answer = null)
	{
		this.answer = answer;
		Url = "http://127.0.0.1:" + FreePort() + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		AppSettings.Instance.ConnectionAddress = Url;
		Task.Run(Serve);
	}

	public readonly string Url;
	public Request[] Requests { get { return requests.ToArray(); } }
	public string[] Paths { get { return Requests.Select(r => r.Path).ToArray(); } }
	public bool Has(string path) { return Paths.Contains(path); }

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

	/// <summary>A reply in NetworkMGR's envelope around the data object.</summary>
	public static string Envelope(string data)
	{
		return "{\"success\":\"Y\",\"sequence\":1,\"resCode\":0,\"resMessage\":\"\",\"currentDate\":\"2030-01-02 03:04:05\",\"data\":" + data + "}";
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
			string text;
			using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
			JObject body = null;
			try { body = JObject.Parse(text); } catch (Exception) { }
			string path = c.Request.Url.AbsolutePath;
			requests.Enqueue(new Request { Method = c.Request.HttpMethod, Path = path, Body = body });
			await Task.Run(() => open.Wait());
			Tuple<int, byte[]> reply = answer != null ? answer(path, body) : null;
			if (reply == null)
			{
				string data;
				if (!answers.TryGetValue(path, out data)) data = "{\"result\":\"Y\"}";
				reply = Tuple.Create(200, Encoding.UTF8.GetBytes(Envelope(data)));
			}
			c.Response.StatusCode = reply.Item1;
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(reply.Item2, 0, reply.Item2.Length);
			c.Response.Close();
		}
	}

	public void Dispose() { open.Set(); try { listener.Stop(); listener.Close(); } catch (Exception) { } }
}
