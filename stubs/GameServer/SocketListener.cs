// The game server's plain stand-in: the TCP listener behind the lobby and game sockets (127.0.0.1, a free
// port), its sessions, and the handlers that LobbySocket's and GameSocket's Register* methods name.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	internal class SocketListener
	{
		public readonly string Name;
		readonly Type owner;
		readonly Dictionary<int, Action<Session, JObject>> handlers = new Dictionary<int, Action<Session, JObject>>();
		readonly List<Session> sessions = new List<Session>();
		TcpListener listener;
		bool registered;

		public SocketListener(string name, Type owner)
		{
			Name = name;
			this.owner = owner;
		}

		public int Port { get; private set; }

		public void On(int command, Action<Session, JObject> handler)
		{
			handlers[command] = handler;
		}

		public Session[] Sessions
		{
			get { lock (sessions) return sessions.ToArray(); }
		}

		public void Start()
		{
			if (!registered)
			{
				registered = true;
				foreach (MethodInfo m in owner.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name.StartsWith("Register", StringComparison.Ordinal) && m.GetParameters().Length == 0)
						m.Invoke(null, null);
			}
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			TcpListener current = listener;
			new Thread(() => Accept(current)) { IsBackground = true, Name = Name + " socket" }.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			try { listener.Stop(); } catch (Exception) { }
			listener = null;
			foreach (Session s in Sessions) s.Close();
		}

		void Accept(TcpListener l)
		{
			while (true)
			{
				TcpClient client;
				try { client = l.AcceptTcpClient(); } catch (Exception) { return; }
				client.NoDelay = true;
				Session session = new Session(client, this);
				lock (sessions) sessions.Add(session);
				new Thread(session.Run) { IsBackground = true, Name = Name + " session" }.Start();
			}
		}

		internal void Closed(Session session)
		{
			lock (sessions) sessions.Remove(session);
		}

		internal void Dispatch(Session session, int command, JObject body)
		{
			lock (Account.Gate)
			{
				if (session.Player == null && body["UserID"] != null)
					session.Player = Account.FindById(body.Value<long>("UserID"));
				Action<Session, JObject> handler;
				if (!handlers.TryGetValue(command, out handler))
				{
					Server.Log("no answer for " + Name + " packet " + command + " " + body.ToString(Newtonsoft.Json.Formatting.None));
					return;
				}
				try { handler(session, body); Account.Save(); }
				catch (Exception e) { Server.Log(Name + " packet " + command + ": " + e); }
			}
		}
	}
}
