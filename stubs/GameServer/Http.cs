// The game server's plain stand-in: its HTTP side. An HttpListener on 127.0.0.1 that reads NetworkMGR's
// POST {header, data} and answers {success, sequence, resCode, resMessage, currentDate, data}. The paths are
// answered by the groups' files: each `static void Register<Group>()` of this partial class is called once at
// the start and names its paths with On(path, handler). A path no group answers is logged ("no answer for")
// and fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>One web request: the envelope's header and data, and the player the header names (null when unknown).</summary>
	public class Request
	{
		public string Path;
		public JObject Header;
		public JObject Data;
		public Account Player;

		/// <summary>The data's value at that key, or the default when it is missing.</summary>
		public T Get<T>(string key, T missing = default(T))
		{
			JToken token;
			if (Data == null || !Data.TryGetValue(key, out token) || token.Type == JTokenType.Null) return missing;
			return token.Value<T>();
		}
	}

	public static partial class Http
	{
		static readonly Dictionary<string, Func<Request, JObject>> handlers = new Dictionary<string, Func<Request, JObject>>();
		static readonly Dictionary<string, Func<byte[]>> files = new Dictionary<string, Func<byte[]>>();
		static HttpListener listener;

		/// <summary>Answers that path with the handler's data object (result "Y" is added when it has none).</summary>
		public static void On(string path, Func<Request, JObject> handler)
		{
			// Two groups answering one path is a mistake to see at once, not a silent pick of one.
			if (handlers.ContainsKey(path)) throw new InvalidOperationException("two answers for " + path);
			handlers[path] = handler;
		}

		/// <summary>Answers a GET of that path with the bytes the function gives (a file to download: the patch's bundles).</summary>
		public static void OnFile(string path, Func<byte[]> file)
		{
			files[path] = file;
		}

		/// <summary>A failing data object: result "N" with the code and message the client shows.</summary>
		public static JObject Fail(int code, string message)
		{
			return new JObject { ["result"] = "N", ["resCode"] = code, ["resMessage"] = message ?? string.Empty };
		}

		internal static int Start(int port)
		{
			if (handlers.Count == 0)
				foreach (MethodInfo m in typeof(Http).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name.StartsWith("Register", StringComparison.Ordinal) && m.GetParameters().Length == 0)
						m.Invoke(null, null);
			if (port == 0) port = FreePort();
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			HttpListener current = listener;
			Task.Run(() => Serve(current));
			return port;
		}

		internal static void Stop()
		{
			if (listener == null) return;
			try { listener.Close(); } catch (Exception) { }
			listener = null;
		}

		internal static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		static async Task Serve(HttpListener l)
		{
			while (l.IsListening)
			{
				HttpListenerContext context;
				try { context = await l.GetContextAsync(); } catch (Exception) { return; }
				_ = Task.Run(() => Answer(context));
			}
		}

		static void Answer(HttpListenerContext context)
		{
			try
			{
				Func<byte[]> file;
				if (context.Request.HttpMethod == "GET" && files.TryGetValue(context.Request.Url.AbsolutePath, out file))
				{
					SendFile(context, file());
					return;
				}
				string text;
				using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
				byte[] body = Encoding.UTF8.GetBytes(Handle(context.Request.Url.AbsolutePath, text));
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
			catch (Exception e)
			{
				Server.Log("http: " + e.Message);
				try { context.Response.Abort(); } catch (Exception) { }
			}
		}

		// A file in pieces of 16 KB, 30 ms apart, as a download over a network arrives (the client
		// shows its progress).
		static void SendFile(HttpListenerContext context, byte[] bytes)
		{
			context.Response.ContentType = "application/octet-stream";
			context.Response.ContentLength64 = bytes.Length;
			for (int i = 0; i < bytes.Length; i += 16384)
			{
				context.Response.OutputStream.Write(bytes, i, Math.Min(16384, bytes.Length - i));
				context.Response.OutputStream.Flush();
				System.Threading.Thread.Sleep(30);
			}
			context.Response.Close();
		}

		/// <summary>The envelope's text answering one POST body on that path.</summary>
		public static string Handle(string path, string text)
		{
			JObject packet = null;
			try { packet = JObject.Parse(text); } catch (Exception) { }
			Request request = new Request
			{
				Path = path,
				Header = packet != null ? packet["header"] as JObject ?? new JObject() : new JObject(),
				Data = packet != null ? packet["data"] as JObject ?? new JObject() : new JObject(),
			};
			JObject data;
			lock (Account.Gate)
			{
				request.Player = Account.Find(request.Header.Value<long?>("UserId") ?? 0, request.Header.Value<string>("UserSecretKey"));
				// A player's requests are handled in the order the client numbered them (the header's Sequence): the
				// client sends some at once (the lobby's mode openings), and each answer carries state that it reads
				// back whole. One that never comes is waited for a second at most.
				long sequence = request.Header.Value<long?>("Sequence") ?? 0;
				DateTime until = DateTime.Now.AddSeconds(1);
				TimeSpan left;
				while (request.Player != null && request.Player.LastSequence != 0 && sequence > request.Player.LastSequence + 1 && (left = until - DateTime.Now) > TimeSpan.Zero)
					System.Threading.Monitor.Wait(Account.Gate, left);
				if (request.Player != null) request.Player.LastSequence = sequence;
				System.Threading.Monitor.PulseAll(Account.Gate);
				Func<Request, JObject> handler;
				if (!handlers.TryGetValue(path, out handler))
				{
					Server.Log("no answer for " + path + " " + (packet != null && packet["data"] != null ? packet["data"].ToString(Formatting.None) : ""));
					data = Fail(404, "no answer for " + path);
				}
				else
				{
					try { data = handler(request) ?? new JObject(); Account.Save(); }
					catch (Exception e)
					{
						Server.Log(path + ": " + e);
						data = Fail(500, e.Message);
					}
				}
			}
			if (data["result"] == null) data["result"] = "Y";
			bool success = data.Value<string>("result") == "Y";
			JObject envelope = new JObject
			{
				["success"] = "Y",
				["sequence"] = request.Header.Value<long?>("Sequence") ?? 0,
				["resCode"] = success ? 0 : data.Value<int?>("resCode") ?? 0,
				["resMessage"] = success ? string.Empty : data.Value<string>("resMessage") ?? string.Empty,
				["currentDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
				["data"] = data,
			};
			return envelope.ToString(Formatting.None);
		}
	}
}
