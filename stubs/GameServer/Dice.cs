// The game server's plain stand-in: the dice paths (/dice/list, /dice/buildup, /dice/use, /dice/buy), answered
// from the player's dice (Account.Items.cs) in the `dices` section that WebResponseDiceList reads, with the user
// info (money, UserInfo.CurDice) after each change. An enchant costs what the client shows (DiceGrowupInfo of the
// die's grade: LvUpMoney_Min + LvUpMoney_Dif * (level - 1)) and stops at the table's MaxEnhancing; a purchase costs
// the Dice row's gold or gem price.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterDice()
		{
			Bundle("ui/prefab/popup/ui_commonpopup_out", "ui/prefab/lobby/panel(lobby_ui_dice_menu)", "ui/prefab/lobby/panel(lobby_ui_dice_menu_detail_popup)", "ui/prefab/lobby/panel(lobby_ui_dice_menu_enchant_popup)");
			foreach (JObject res in Tables.Rows("RES_Dice").OfType<JObject>())
			{
				Bundle("dice3d/" + (string)res["DiceModelPrefab"], "effect/dice/" + ((string)res["DiceEffectImage"] ?? "none").ToLowerInvariant());
				foreach (JToken effect in res["DiceEffect"] as JArray ?? new JArray()) Bundle("effect/dice/" + (string)effect);
			}
			On("/dice/list", r => Dices(r.Player, "current", r.Player.Dices.ToArray()));

			On("/dice/buildup", r =>
			{
				JObject dice = r.Player.Dice(r.Get<int>("UserDiceIdx", -1));
				if (dice == null) return Fail(1, "no such dice");
				JObject row = Tables.Row("Dice", "DiceIdx", (int)dice["DiceIdx"]);
				int level = (int)dice["Level"];
				if (row != null && level >= ((int?)row["MaxEnhancing"] ?? 0)) return Fail(2, "the dice is at its highest level");
				JObject growup = row != null ? Tables.Row("DiceGrowupInfo", "Grade", (int?)row["Grade"] ?? 0) : null;
				int price = growup != null ? ((int?)growup["LvUpMoney_Min"] ?? 0) + ((int?)growup["LvUpMoney_Dif"] ?? 0) * (level - 1) : 0;
				if (r.Player.Gold < price) return Fail(3, "not enough gold");
				r.Player.Gold -= price;
				dice["Level"] = level + 1;
				return Dices(r.Player, "updated", dice);
			});

			On("/dice/use", r =>
			{
				JObject dice = r.Player.Dice(r.Get<int>("UserDiceIdx", -1));
				if (dice == null) return Fail(1, "no such dice");
				JObject before = r.Player.Dices.FirstOrDefault(d => (int)d["Used"] == 1);
				if (before != null) before["Used"] = 0;
				dice["Used"] = 1;
				r.Player.UserDiceIdx = (int)dice["UserDiceIdx"];
				return before != null && before != dice ? Dices(r.Player, "updated", before, dice) : Dices(r.Player, "updated", dice);
			});

			On("/dice/buy", r =>
			{
				JObject dice = r.Player.Dices.FirstOrDefault(d => (int)d["UserDiceIdx"] == -1 && (int)d["ResIdx"] == r.Get<int>("DiceResIdx"));
				if (dice == null) return Fail(1, "no such dice to buy");
				bool gold = r.Get<int>("BuyItemIdx") == Account.GoldGoods;
				int price = (int)dice[gold ? "OrgGoldCnt" : "OrgGemCnt"];
				if ((gold ? r.Player.Gold : r.Player.Seed) < price) return Fail(3, gold ? "not enough gold" : "not enough gems");
				if (gold) r.Player.Gold -= price; else r.Player.Seed -= price;
				return Dices(r.Player, "created", r.Player.OwnDice(dice));
			});
		}

		/// <summary>The `dices` section with those dice under that kind, and the user info.</summary>
		static JObject Dices(Account player, string kind, params JObject[] dice)
		{
			return player.WithCommon(new JObject { ["dices"] = new JObject { [kind] = new JArray(dice.Select(d => d.DeepClone())) } });
		}
	}
}
