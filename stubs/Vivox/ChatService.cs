// Stand-in for the Vivox chat and voice SDK (VivoxUnity), the service that the game's chat and voice client
// (src/VivoxCommunicate.cs) logs in to. The service can't be had: this client takes its calls to the game
// server's stand-in at the service's end point (the server list's voiceServer, VivoxAPIEndPoint), whose
// /voice/ paths (stubs/GameServer/Voice.cs) keep who is logged in and joined to which channel and hand a
// channel's text lines to its members, the sender too. There is no audio device: joining a channel's audio
// connects, nothing is heard, and the input and muting settings are only kept. The calls run off the main
// thread; their answers, and the lines that arrive, are handed on on the engine's main thread.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace VivoxUnity
{
	/// <summary>A line that arrived: its channel (none for a line sent to this player alone), its sender and its text.</summary>
	public class ChatLine
	{
		public string Channel;
		public string UserId;
		public string Name;
		public string Nation;
		public string Text;
	}

	/// <summary>One player's session with the service: logged in as one user, lines fetched while it lasts.</summary>
	public class ChatService
	{
		static readonly HttpClient http = new HttpClient();

		string endPoint, user;
		long id;
		volatile object session;
		// The settings of a device that isn't here: the input's volume on or off, the players muted.
		bool input = true;
		readonly Dictionary<string, bool> muted = new Dictionary<string, bool>();

		/// <summary>Each line that arrives.</summary>
		public Action<ChatLine> Received;
		/// <summary>The service stopped answering this session (it is over).</summary>
		public Action Lost;

		/// <summary>Logs in to the service at that end point; done(false) when it refuses or can't be reached.</summary>
		public void Login(string endPoint, string userId, Action<bool> done)
		{
			object mine = session = new object();
			this.endPoint = endPoint;
			user = userId;
			Call("login", new JObject(), answer =>
			{
				if (mine != session) return;
				if (answer == null) session = null;
				else
				{
					id = answer.Value<long>("session");
					Task.Run(() => Fetch(mine));
				}
				done(answer != null);
			});
		}

		public void Logout()
		{
			if (session == null) return;
			session = null;
			Call("logout", new JObject(), null);
		}

		/// <summary>Joins a channel; done(false) when the service refuses.</summary>
		public void Join(string channel, Action<bool> done)
		{
			object mine = session;
			Call("join", new JObject { ["channel"] = channel }, answer => { if (mine == session) done(answer != null); });
		}

		public void Leave(string channel)
		{
			Call("leave", new JObject { ["channel"] = channel }, null);
		}

		/// <summary>Sends a line to a channel (its members get it, this player too), or to one player (to: a user id).</summary>
		public void Send(string channel, string to, string name, string nation, string text)
		{
			Call("send", new JObject { ["channel"] = channel, ["to"] = to, ["name"] = name, ["nation"] = nation, ["text"] = text }, null);
		}

		/// <summary>Turns the input's volume on or off (kept and logged).</summary>
		public void SetInput(bool on)
		{
			input = on;
			UnityEngine.Debug.Log("Vivox: input " + (input ? "on" : "off"));
		}

		/// <summary>Mutes that player for this one, or hears it again (kept and logged).</summary>
		public void Mute(string userId, bool mute)
		{
			muted[userId] = mute;
			UnityEngine.Debug.Log("Vivox: " + userId + (mute ? " muted" : " heard"));
		}

		// The lines waiting for this session, asked for again as soon as the last ask is answered (the service holds
		// an ask until a line comes or some seconds pass).
		async Task Fetch(object mine)
		{
			while (mine == session)
			{
				JObject answer = await Post("lines", new JObject());
				if (mine != session) return;
				if (answer == null)
				{
					UnityEngine.Player.Post(() => { if (mine == session) { session = null; if (Lost != null) Lost(); } });
					return;
				}
				foreach (JObject line in answer["lines"])
				{
					ChatLine l = line.ToObject<ChatLine>();
					UnityEngine.Player.Post(() => { if (mine == session && Received != null) Received(l); });
				}
			}
		}

		void Call(string path, JObject data, Action<JObject> done)
		{
			Task<JObject> call = Post(path, data);
			if (done != null) call.ContinueWith(t => UnityEngine.Player.Post(() => done(t.Result)));
		}

		// The game server's envelope: {data} out, {data: {result, ...}} back; null when refused or unreachable.
		async Task<JObject> Post(string path, JObject data)
		{
			data["user"] = user;
			data["session"] = id;
			try
			{
				HttpResponseMessage response = await http.PostAsync(endPoint + path, new StringContent(new JObject { ["data"] = data }.ToString(), Encoding.UTF8, "application/json"));
				JObject answer = JObject.Parse(await response.Content.ReadAsStringAsync())["data"] as JObject;
				return answer != null && answer.Value<string>("result") == "Y" ? answer : null;
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
