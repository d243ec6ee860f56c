// The game server's plain stand-in: the rewarded ads (/ads/*). The ads are the ADReward table's rows: a
// player may be rewarded for each up to its ADRewardLimit times a day, with ADRewardCnt of the item its
// ADRewardType and ADRewardIdx name. /ads/start hands out the key of one viewing of an ad code; /ads/reward
// pays a viewing once, by that key, when the code is a row's ID.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterAds()
		{
			On("/ads/lists", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				return new JObject { ["ads"] = Account.Current(new JArray(Tables.Rows("ADReward").OfType<JObject>().Select(ad => AdState(r.Player, ad)))) };
			});

			On("/ads/start", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				string code = r.Get<string>("AdCode");
				if (string.IsNullOrEmpty(code)) return Fail(2, "no ad code");
				JObject ad = AdRow(code);
				if (ad != null && AdsLeft(r.Player, ad) <= 0) return Fail(3, "no more ads today");
				int key = Account.NextAdKey++;
				r.Player.AdsStarted[key] = code;
				return new JObject { ["AdKey"] = key };
			});

			On("/ads/reward", r =>
			{
				if (r.Player == null) return Fail(1, "unknown user");
				JObject ad = AdRow(r.Get<string>("AdCode"));
				int key = r.Get<int>("AdKey");
				string started;
				if (ad == null || !r.Player.AdsStarted.TryGetValue(key, out started) || started != r.Get<string>("AdCode")) return Fail(2, "no such viewing");
				if (AdsLeft(r.Player, ad) <= 0) return Fail(3, "no more ads today");
				r.Player.AdsStarted.Remove(key);
				r.Player.AdsRewarded.Add(new Tuple<int, DateTime>(ad.Value<int>("idx"), DateTime.Now));
				JArray rewards = r.Player.Give(ad.Value<int>("ADRewardType"), ad.Value<int>("ADRewardIdx"), ad.Value<int>("ADRewardCnt"), new JArray());
				return r.Player.WithGoods(new JObject
				{
					["ads"] = new JObject { ["updated"] = new JArray(AdState(r.Player, ad)) },
					["rewards"] = rewards,
					["currentTime"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds,
				});
			});
		}

		// The row of an ad code (the table's ID, maybe with a leading '_', as the client strips it).
		static JObject AdRow(string code)
		{
			return Tables.Rows("ADReward").OfType<JObject>().FirstOrDefault(ad => (ad.Value<string>("ID") ?? "").TrimStart('_') == code);
		}

		static int AdsLeft(Account player, JObject ad)
		{
			return ad.Value<int>("ADRewardLimit") - player.AdsRewardedToday(ad.Value<int>("idx"));
		}

		// The client's `ads`: the times rewarded today and the seconds until the next ad (-1: one may be watched now).
		static JObject AdState(Account player, JObject ad)
		{
			int remind = AdsLeft(player, ad) > 0 ? -1 : (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
			return new JObject { ["AdIdx"] = ad.Value<int>("idx"), ["RewardCnt"] = player.AdsRewardedToday(ad.Value<int>("idx")), ["RemindTime"] = remind };
		}
	}
}
