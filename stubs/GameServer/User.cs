// The game server's plain stand-in: the title's and the account's paths (/user/*, /firebase/tokenset):
// login by login type and id (a device it doesn't know fails, so the client takes its register path),
// registration, the server list (the lobby socket on this machine), the profile (with the PvP record).
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterUser()
		{
			On("/user/login", r =>
			{
				Account a = Account.FindByLogin(r.Get<int>("loginType"), r.Get<string>("loginId"));
				if (a == null) return Fail(101, "unknown account");
				if (!string.IsNullOrEmpty(a.Password) && a.Password != r.Get<string>("passwd")) return Fail(102, "wrong password");
				a.LoginCount++;
				return LoginAnswer(a);
			});
			On("/user/regist", r =>
			{
				int type = r.Get<int>("loginType");
				string id = r.Get<string>("loginId");
				string nick = r.Get<string>("nickname");
				if (string.IsNullOrEmpty(id)) return Fail(103, "no login id");
				if (Account.FindByLogin(type, id) != null) return Fail(104, "account exists");
				if (!string.IsNullOrEmpty(nick) && Account.FindByNickName(nick) != null) return Fail(105, "nickname taken");
				Account a = Account.Create(type, id, r.Get<string>("passwd"), nick);
				// The title registers a guest with the name field left empty: the player gets a name of its id.
				if (string.IsNullOrEmpty(nick)) a.NickName = "Guest" + a.UserId;
				a.Nation = r.Get<string>("nation");
				a.Settings["nightPushTime"] = r.Get<string>("nightPushTime") ?? "";
				a.NewPlayer();
				return LoginAnswer(a);
			});
			On("/user/getServers", r => new JObject
			{
				["servers"] = new JArray(
					ServerEntry(1, "127.0.0.1", Server.LobbyPort),
					ServerEntry(2, "127.0.0.1", Server.LobbyPort),
					ServerEntry(3, "127.0.0.1", Server.LobbyPort),
					ServerEntry(4, "127.0.0.1", Server.LobbyPort),
					ServerEntry(6, Server.Url + "page/terms", 0),
					ServerEntry(7, Server.Url + "page/privacy", 0),
					ServerEntry(8, Server.Url + "page/help", 0)),
				["voiceServer"] = new JObject
				{
					["VivoxAPIEndPoint"] = Server.Url + "voice/", ["VivoxDomain"] = "",
					["VivoxAPIKeys"] = new JObject { ["Issuer"] = "", ["SecretKey"] = "" },
				},
				["ThemeIdx"] = 0,
			});
			On("/user/userinfo", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["userInfo"] = r.Player.UserInfo(),
				["userPVPinfo"] = new JObject { ["current"] = new JArray(r.Player.PvpInfo()), ["updated"] = new JArray() },
				["userGameSet"] = r.Player.GameSetting(),
				["tutorials"] = r.Player.TutorialList(),
				["selChar"] = r.Player.UserCharIdx,
			});
			On("/firebase/tokenset", r => new JObject());
		}

		static JObject ServerEntry(int group, string address, int port)
		{
			return new JObject { ["Group"] = group, ["Address"] = address, ["Port"] = port };
		}

		static JObject LoginAnswer(Account a)
		{
			return new JObject
			{
				["userLogin"] = a.UserLogin(),
				["userInfo"] = a.UserInfo(),
				["userGameSet"] = a.GameSetting(),
				["userPVPinfo"] = new JObject { ["current"] = new JArray(a.PvpInfo()), ["updated"] = new JArray() },
				["UserNickname"] = a.NickName,
				["CharLevel"] = a.Level,
				["UserCreateTime"] = a.Created.ToString("yyyy-MM-dd HH:mm:ss"),
				["isAttend"] = 0,
			};
		}
	}
}
