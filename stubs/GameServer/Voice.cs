// The game server's plain stand-in: the chat and voice service's side (/voice/*), which the server list names as
// the service's end point (voiceServer's VivoxAPIEndPoint) and the service's client stand-in (stubs/Vivox) calls.
// It keeps who is logged in (a user's last login is its session; the calls of an earlier one are refused), the
// members of each channel and the lines waiting for each user: a line sent to a channel goes to every member, the
// sender too; one sent to a user goes to that user alone. There is no audio: a channel's voice passes nothing.
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		// Each logged-in user's session and the lines waiting for it (by user id), and each channel's members.
		static readonly Dictionary<string, long> voiceSessions = new Dictionary<string, long>();
		static readonly Dictionary<string, List<JObject>> voiceWaiting = new Dictionary<string, List<JObject>>();
		static readonly Dictionary<string, HashSet<string>> voiceChannels = new Dictionary<string, HashSet<string>>();
		static long voiceLastSession;

		static void RegisterVoice()
		{
			On("/voice/login", r =>
			{
				string user = r.Get<string>("user");
				if (string.IsNullOrEmpty(user)) return Fail(1, "no user");
				voiceSessions[user] = ++voiceLastSession;
				voiceWaiting[user] = new List<JObject>();
				Monitor.PulseAll(Account.Gate);
				Server.Log("voice: " + user + " logged in");
				return new JObject { ["session"] = voiceLastSession };
			});
			On("/voice/logout", r =>
			{
				string user = VoiceUser(r);
				if (user == null) return Fail(2, "not logged in");
				voiceSessions.Remove(user);
				voiceWaiting.Remove(user);
				foreach (HashSet<string> members in voiceChannels.Values) members.Remove(user);
				return new JObject();
			});
			On("/voice/join", r =>
			{
				string user = VoiceUser(r), channel = r.Get<string>("channel");
				if (user == null) return Fail(2, "not logged in");
				if (string.IsNullOrEmpty(channel)) return Fail(3, "no channel");
				if (!voiceChannels.ContainsKey(channel)) voiceChannels[channel] = new HashSet<string>();
				voiceChannels[channel].Add(user);
				Server.Log("voice: " + user + " joined " + channel + " (" + voiceChannels[channel].Count + " in it)");
				return new JObject();
			});
			On("/voice/leave", r =>
			{
				string user = VoiceUser(r);
				HashSet<string> members;
				if (user != null && voiceChannels.TryGetValue(r.Get<string>("channel") ?? "", out members)) members.Remove(user);
				return new JObject();
			});
			On("/voice/send", r =>
			{
				string user = VoiceUser(r), channel = r.Get<string>("channel"), to = r.Get<string>("to");
				HashSet<string> members;
				if (user == null) return Fail(2, "not logged in");
				if (to == null && (channel == null || !voiceChannels.TryGetValue(channel, out members) || !members.Contains(user))) return Fail(4, "not in that channel");
				JObject line = new JObject { ["Channel"] = to == null ? channel : null, ["UserId"] = user, ["Name"] = r.Get<string>("name"), ["Nation"] = r.Get<string>("nation"), ["Text"] = r.Get<string>("text") };
				foreach (string receiver in to != null ? new HashSet<string> { to } : voiceChannels[channel])
					if (voiceWaiting.ContainsKey(receiver)) voiceWaiting[receiver].Add(line);
				Monitor.PulseAll(Account.Gate);
				Server.Log("voice: " + user + " to " + (to ?? channel) + ": " + line.Value<string>("Text"));
				return new JObject();
			});
			// The lines waiting for that session; when none is, the answer waits up to ten seconds for one.
			On("/voice/lines", r =>
			{
				DateTime until = DateTime.Now.AddSeconds(10);
				TimeSpan left;
				string user;
				while ((user = VoiceUser(r)) != null && voiceWaiting[user].Count == 0 && (left = until - DateTime.Now) > TimeSpan.Zero)
					Monitor.Wait(Account.Gate, left);
				if (user == null) return Fail(2, "not logged in");
				List<JObject> lines = voiceWaiting[user];
				voiceWaiting[user] = new List<JObject>();
				return new JObject { ["lines"] = new JArray(lines) };
			});
		}

		// The user the call names when its session is that user's last login (null otherwise).
		static string VoiceUser(Request r)
		{
			string user = r.Get<string>("user");
			long session;
			return user != null && voiceSessions.TryGetValue(user, out session) && session == r.Get<long>("session") ? user : null;
		}
	}
}
