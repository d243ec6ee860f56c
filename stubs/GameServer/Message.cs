// The game server's plain stand-in: the text messages (/message/*) players send each other. A message sent
// lands in the receiver's list (Account.Messages, where a new player finds two from the operator); reading
// marks it read, removing takes it out.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterMessage()
		{
			On("/message/list", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				// The newest first: the mail box keeps the first one's index as the last to remove.
				return new JObject
				{
					["Messages"] = Account.Current(new JArray(r.Player.Messages.OrderByDescending(m => m.Value<int>("UserMessageIdx")).Select(m => m.DeepClone()))),
					["totalCnt"] = r.Player.Messages.Count,
				};
			});

			On("/message/read", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				JObject message = r.Player.Messages.FirstOrDefault(m => m.Value<long>("UserMessageIdx") == r.Get<long>("UserMessageIdx"));
				if (message == null) return Fail(2, "no such message");
				message["State"] = 1;
				return new JObject { ["message"] = new JArray(message.DeepClone()) };
			});

			On("/message/remove", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				int removed = r.Player.Messages.RemoveAll(m => m.Value<long>("UserMessageIdx") == r.Get<long>("UserMessageIdx"));
				if (removed == 0) return Fail(2, "no such message");
				return new JObject();
			});

			// Every message up to the last one the list showed.
			On("/message/removeAll", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				r.Player.Messages.RemoveAll(m => m.Value<long>("UserMessageIdx") <= r.Get<long>("LastUserMessageIdx"));
				return new JObject();
			});

			On("/message/send", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				Account receiver = Account.FindById(r.Get<long>("recvUserId"));
				string contents = r.Get<string>("contents");
				if (receiver == null) return Fail(2, "no such user");
				if (string.IsNullOrEmpty(contents)) return Fail(3, "empty message");
				receiver.Messages.Add(Account.NewMessage(r.Player.UserId, r.Player.NickName ?? "", FriendMailIcon, r.Get<string>("title") ?? "", contents));
				return new JObject();
			});
		}
	}
}
