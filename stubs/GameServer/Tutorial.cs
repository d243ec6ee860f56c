// The game server's plain stand-in: the tutorials' states (UserAccount.Tutorials: one state a tutorial type,
// 1-based, 0 not done, 1 done). /tutorial/end marks the tutorial the client names done (the list grows to
// it, the ones before it not done); both answer with the profile and the tutorials' list, which the client
// reads back.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterTutorial()
		{
			// The in-game tutorial's scene, which the character choice loads from its bundle.
			Bundle("scene/ingametutorial_origin");
			// The character choice's shadows under the choosable characters.
			Bundle("effect/fx_character_shadow_deselect", "effect/fx_character_shadow_select");
			// The card of a lobby mode that opens.
			Bundle("ui/prefab/tutorial/ui_tutorial_out_openicon");
			// A lobby screen's tutorial, on the player's first visit.
			foreach (string screen in new[] { "story", "challenge", "adventure", "dice", "lobbychar", "lobbyooparts", "lobbyheromanage", "social", "pvp", "quest" })
				Bundle("ui/prefab/tutorial/ui_tutorial_out_" + screen);
			On("/tutorial/start", r => r.Player == null ? Fail(110, "not logged in") : TutorialAnswer(r.Player));
			On("/tutorial/end", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				int tutorial = r.Get<int>("Tutorial");
				if (tutorial < 1 || tutorial > Account.TutorialCount) return Fail(120, "no tutorial " + tutorial);
				while (r.Player.Tutorials.Count < tutorial) r.Player.Tutorials.Add(0);
				r.Player.Tutorials[tutorial - 1] = 1;
				// The adventure's opening (OPEN_ADVENTURE, 8) is the server's: no client message ends it. The stand-in
				// opens it with the last mode that the PvP count opens (OPEN_CHALLENGE, 9); the answer's list carries it.
				if (tutorial == OpenChallenge && r.Player.Tutorials.Count >= OpenAdventure) r.Player.Tutorials[OpenAdventure - 1] = 1;
				return TutorialAnswer(r.Player);
			});
		}

		const int OpenAdventure = 8, OpenChallenge = 9;

		static JObject TutorialAnswer(Account a)
		{
			return new JObject { ["userInfo"] = a.UserInfo(), ["tutorials"] = a.TutorialList() };
		}
	}
}
