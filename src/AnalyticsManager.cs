/*
 * Turns game screens and gameplay moments into analytics calls, sending each event to up to three
 * singleton sinks: IGAWorksManager, FirebaseManager and UnityAnalyticsManager. Most public methods
 * first read the EnableToAnalytics switch and return at once when it is off; they then send fixed
 * event names or build a parameter dictionary. Where a payload needs readable names, indices are
 * resolved in steps: the UserAccount inventories, then TableMGR rows, then StrMGR strings. A null
 * at any step ends the method before the sends that come after it. The challenge methods that take
 * no parameters read shared state from UserAccount.CurrentChallengeInfo, so that state has to be
 * set before they are called.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
///  Analytics매니저
/// </summary>
[Persistent(true)]

public sealed class AnalyticsManager : MonoSingleton<AnalyticsManager>
{
    /// <summary>
    /// Re-reads AppSettings.Instance.adjustToAnalytics on every access instead of caching it.
    /// Flipping that setting at runtime therefore changes the outcome of the very next analytics
    /// call, and AppSettings.Instance has to exist whenever a guarded method runs.
    /// </summary>
    private bool EnableToAnalytics
    {
        get
        {
            return AppSettings.Instance.adjustToAnalytics;
        }
    }

    /// <summary>
    /// Resolves a character resource index to a display name in two steps: TableMGR finds the
    /// CCharInfo row for the resource index, and StrMGR turns the row's CharNameStrIdx into text. A
    /// missing row gives string.Empty rather than null, so callers can put the result straight into
    /// an event payload, as ChallengeBegin does with the challenge's BasicHeroIdx.
    /// </summary>
    private string GetResHeroName(int resourceIndex)
    {
        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(resourceIndex);
        if (tempCharInfo != null)
        {
            return SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx);
        }
        return string.Empty;
    }

    /// <summary>
    /// Goes one level further than GetResHeroName: the hero table row supplies charResIdx, which is
    /// then resolved to a name. A missing hero row and a missing character row both end as
    /// string.Empty, so the caller cannot tell the two cases apart from the result.
    /// </summary>
    private string GetHeroName(int heroIndex)
    {
        CCharHeroInfo tempCharHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
        if (tempCharHeroInfo != null)
        {
            return GetResHeroName(tempCharHeroInfo.charResIdx);
        }
        return string.Empty;
    }

    /// <summary>
    /// Looks up the oparts table row by index and returns the string for its NameStrIdx, or
    /// string.Empty when the index has no row. The oparts row holds the name index itself, so no
    /// character-table step is needed.
    /// </summary>
    private string GetOpartsName(int opartsIndex)
    {
        CCharOopartsInfo tempCharOpartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIndex, true);
        if (tempCharOpartsInfo != null)
        {
            return SingletonGO<StrMGR>.Instance.GetString(tempCharOpartsInfo.NameStrIdx);
        }
        return string.Empty;
    }


    // MARK: Login

    public void LoginTry()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Only UnityAnalyticsManager hears about the attempt; IGAWorksManager and Firebase learn
        // about login only when LoginResult reports the outcome.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("LoginTry");
    }

    /// <summary>
    /// On success every sink learns who logged in: IGAWorksManager gets Login plus a completion
    /// call chosen by BaseLogin.Account.AccountType, and Firebase and Unity both get the user id
    /// from UserAccount.UserLogin. On failure only the Firebase result event, with is_success N, is
    /// logged before the shared tail. When success is true, BaseLogin.Account and
    /// UserAccount.UserLogin must both be populated, because they are dereferenced without checks.
    /// </summary>
    public void LoginResult(bool success)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (success == true)
        {
            MonoSingleton<IGAWorksManager>.Instance.Login();
            // Only DEVICE, GOOGLE and FACEBOOK accounts get a completion call. Any other account
            // type still gets the Login call above and the rest of the success branch.
            if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.DEVICE)
            {
                MonoSingleton<IGAWorksManager>.Instance.DeviceLoginComplete();
            }
            else if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.GOOGLE)
            {
                MonoSingleton<IGAWorksManager>.Instance.GoogleLoginComplete();
            }
            else if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.FACEBOOK)
            {
                MonoSingleton<IGAWorksManager>.Instance.FacebookLoginComplete();
            }
            // The sign-up property and the user id are set before LogEvent is called, so the
            // Firebase result event is logged after this session's identity has been assigned. The
            // property value is the enum member's name from ToString, for example GOOGLE.
            MonoSingleton<FirebaseManager>.Instance.SetUserPropertySignUp(BaseLogin.Account.AccountType.ToString());
            MonoSingleton<FirebaseManager>.Instance.SetUserId(SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString());
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gamelogin_result",
                                                             "is_success", "Y");

            // Unity receives the same user id string as Firebase, but UserSignUp is given the
            // AccountType enum value itself rather than its name.
            MonoSingleton<UnityAnalyticsManager>.Instance.SetUserId(SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString());
            MonoSingleton<UnityAnalyticsManager>.Instance.UserSignUp(BaseLogin.Account.AccountType);
        }
        else
        {
            // A failed login sends nothing to IGAWorksManager and sets no user id, so failures are
            // tied to no account in any sink.
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gamelogin_result",
                                                             "is_success", "N");
        }

        // These two calls run for both outcomes. FirstInteraction gets the same name and parameter
        // as the custom event, so the login result shows up in both Unity streams.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("LoginResult", "Success", success);
        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("LoginResult", "Success", success);
    }

    // MARK: Login, Logo

    public void StartApplication()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Each start-up stage from here down to Loading follows one pattern: the IGAWorksManager
        // method for that stage, a Firebase event with a fixed scr_ name, then a Unity
        // FirstInteraction named after this class's method.
        MonoSingleton<IGAWorksManager>.Instance.StartApplication();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_start_application");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("StartApplication");
    }

    public void Logo()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.Logo();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_logo");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Logo");
    }

    public void Title()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.Title();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_title");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Title");
    }

    public void Terms()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.Terms();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_terms");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Terms");
    }

    public void NickNameBegin()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // IGAWorksManager's method is spelled NicknameBegin with a lower-case n, unlike
        // NickNameBegin here; keep the two spellings apart when tracing calls across classes.
        MonoSingleton<IGAWorksManager>.Instance.NicknameBegin();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_nickname_begin");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("NickNameBegin");
    }

    public void NickNameComplete()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.NicknameComplete();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_nickname_complete");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("NickNameComplete");
    }

    public void DownloadPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.DownloadPopUp();
        // The Firebase name for this stage is scr_loading_askdn, which does not follow the method
        // name, so Firebase queries for the download popup have to use that exact string.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_loading_askdn");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("DownloadPopUp");
    }

    public void Loading()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.Loading();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_loading");

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Loading");
    }

    // MARK: Tutorial
    public void TutorialBegin(int tutorial)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Tutorial numbers above 5 are dropped here before any sink is called. Only numbers of 5
        // or less, including zero and negatives, are reported. TutorialComplete applies the same
        // cap.
        if (tutorial > 5)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.TutorialBegin(tutorial);
        // The number is spliced into the Firebase event name, so tutorial 3 logs scr_tuto_3_begin
        // and each tutorial becomes its own Firebase event. Unity instead gets one TutorialBegin
        // interaction with the number under the Tutorial key.
        MonoSingleton<FirebaseManager>.Instance.LogEvent(string.Format("scr_tuto_{0}_begin", tutorial));

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialBegin", "Tutorial", tutorial);
    }

    public void TutorialComplete(int tutorial)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (tutorial > 5)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.TutorialComplete(tutorial);
        MonoSingleton<FirebaseManager>.Instance.LogEvent(string.Format("scr_tuto_{0}_complete", tutorial));

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialComplete", "Tutorial", tutorial);
    }

    public void TutorialSkip(int tutorial)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Skips have no cap on the tutorial number and send nothing to Firebase; only
        // IGAWorksManager and Unity's FirstInteraction hear about them.
        MonoSingleton<IGAWorksManager>.Instance.TutorialSkip(tutorial);

        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialSkip", "Tutorial", tutorial);
    }

    public void TutorialQuestComplete(int questCode)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.TutorialQuestComplete(questCode);
        // The quest code becomes part of the Firebase event name, so quest 12 logs
        // src_tutorialquest_12_complete. The prefix here is src_, and queries for these events
        // must use that spelling.
        MonoSingleton<FirebaseManager>.Instance.LogEvent(string.Format("src_tutorialquest_{0}_complete", questCode));

        // Unity records this under the FirstInteraction name TutorialQuest rather than the method
        // name, with the code under the Quest key.
        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("TutorialQuest", "Quest", questCode);
    }

    // MARK: Lobby
    public void Lobby()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.VisitLobby();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_lobby");

        // Lobby is the last screen reported through FirstInteraction. From the deck screens
        // onward, Unity receives ordinary CustomEvent calls.
        MonoSingleton<UnityAnalyticsManager>.Instance.FirstInteraction("Lobby");
    }

    // MARK: Deck
    public void EnterDeck()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Of the deck screens, only entering the deck notifies IGAWorksManager. The enchant,
        // compose, sell, oparts and hero screens that follow go to Firebase and Unity only.
        MonoSingleton<IGAWorksManager>.Instance.VisitDeck();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterDeck");
    }

    public void ChatacterEnchantPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Deck popups here and in the methods that follow log Firebase names built from scr_deck_,
        // then char or ooparts, then lvup, synth or sell. Unity gets the method name as its custom
        // event.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char_lvup");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChatacterEnchantPopUp");
    }

    public void CharacterComposePopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char_synth");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("CharacterComposePopUp");
    }

    public void CharacterSellPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_char_sell");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("CharacterSellPopUp");
    }

    public void EnterOparts()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Firebase names for oparts screens use the ooparts spelling, for example
        // scr_deck_ooparts, while the Unity names keep the Oparts spelling of the method names.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterOparts");
    }

    public void OpartsEnchantPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts_lvup");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsEnchantPopUp");
    }

    public void OpartsComposePopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts_synth");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsComposePopUp");
    }

    public void OpartsSellPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_ooparts_sell");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsSellPopUp");
    }

    public void EnterHero()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_deck_hero");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterHero");
    }

    // MARK: Guide
    public void EnterGuideBookCharacter()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Guide book screens are logged as scr_guidebook_char and scr_guidebook_ooparts and are
        // not reported to IGAWorksManager.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_guidebook_char");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGuideBookCharacter");
    }

    public void EnterGuideBookOparts()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_guidebook_ooparts");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGuideBookOparts");
    }

    // MARK: Hero
    public void EnterHeroManage()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Entering hero management is the only hero screen reported to IGAWorksManager, through
        // VisitHero. The detail view goes to Firebase and Unity only.
        MonoSingleton<IGAWorksManager>.Instance.VisitHero();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_heromng");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterHeroManage");
    }

    public void EnterHeroManageDetail()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_heromng_detail");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterHeroManageDetail");
    }

    // MARK: Dice
    public void EnterDice()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.VisitDice();
        // Entering the dice screen reaches IGAWorksManager through VisitDice; the dice detail
        // popup does not.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_dice");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterDice");
    }

    public void DiceDetailPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_dice_detail");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DiceDetailPopUp");
    }

    // MARK: Versus
    public void EnterVersus()
    {
        MonoSingleton<IGAWorksManager>.Instance.VisitVersus();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterVersus");
    }

    public void ArenaDetailPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs_arenainfo");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ArenaDetailPopUp");
    }

    public void StartVersus()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Match start and result are logged here as plain screen events with no parameters. Player
        // count, map and outcome are sent separately by VersusBegin and VersusResult.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs_play");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StartVersus");
    }

    public void ResultVersus()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_vs_result");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ResultVersus");
    }

    // MARK: Challenge
    public void EnterChallenge()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.VisitChallenge();
        // EnterChallenge is the one challenge screen reported to IGAWorksManager as a visit. The
        // challenge methods further down use per-type IGAWorksManager calls instead.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_main");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallenge");
    }

    public void EnterCharacterChallenge()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_char");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterCharacterChallenge");
    }

    /// <summary>
    /// challengeType must not be null, because Equals is called on it directly. Each of the four
    /// known type strings picks its own Firebase event. Any other string skips Firebase but still
    /// reaches Unity, which records the raw string under the Type key.
    /// </summary>
    public void EnterChallengeWaitingRoom(string challengeType)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (challengeType.Equals("CHALL_HERO"))
        {
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_hero");
        }
        else if (challengeType.Equals("CHALL_OOPARTS"))
        {
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_ooparts");
        }
        else if (challengeType.Equals("CHALL_CHAR"))
        {
            // CHALL_CHAR logs scr_challenge_char, the same Firebase event EnterCharacterChallenge
            // logs, so in Firebase the two cannot be told apart by name.
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_char");
        }
        else if (challengeType.Equals("CHALL_COLABO"))
        {
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_collabo");
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeWaitingRoom", "Type", challengeType);
    }

    /// <summary>
    /// Takes the type and win count as arguments, unlike the Try, TryFailed and Continue methods
    /// below, which read them from UserAccount.CurrentChallengeInfo. Each known type calls its own
    /// IGAWorksManager Begin method with winnerCount and logs a matching Firebase _play event;
    /// unknown types reach only Unity.
    /// </summary>
    public void EnterChallengeStart(string challengeType, int winnerCount)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (challengeType.Equals("CHALL_HERO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroBegin(winnerCount);
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_hero_play");
        }
        else if (challengeType.Equals("CHALL_OOPARTS"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsBegin(winnerCount);
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_ooparts_play");
        }
        else if (challengeType.Equals("CHALL_CHAR"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeCharBegin(winnerCount);
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_char_play");
        }
        else if (challengeType.Equals("CHALL_COLABO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboBegin(winnerCount);
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_challenge_collabo_play");
        }

        // Unity gets both values in one dictionary, so a single event carries the type and the win
        // count, for example Type CHALL_HERO with WinnerCount 3.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeStart", new Dictionary<string, object>()
            {
                { "Type", challengeType },
                { "WinnerCount", winnerCount }
            });
    }

    /// <summary>
    /// Reads the current challenge from UserAccount instead of parameters, so it must run while
    /// CurrentChallengeInfo still describes the challenge being tried. Three guards return
    /// silently: no UserAccount instance, no current challenge, or a null or empty ChallengeType.
    /// Firebase is not told about tries. IGAWorksManager gets a per-type Try call, and Unity gets
    /// the type together with the win count.
    /// </summary>
    public void EnterChallengeTry()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance == null ||
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo == null)
        {
            return;
        }

        // IsNullOrEmpty treats an empty type the same as a missing one, so a challenge without a
        // type is reported to no sink.
        if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType))
        {
            return;
        }

        string challengeType = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType;
        // WinnerCount is read at call time. If the count has already been updated when this runs,
        // the new value is reported.
        int winnerCount = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount;

        // Dispatch compares exact, case-sensitive strings. A type such as chall_hero matches no
        // branch and reaches only Unity.
        if (challengeType.Equals("CHALL_HERO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroTry(winnerCount);
        }
        else if (challengeType.Equals("CHALL_OOPARTS"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsTry(winnerCount);
        }
        else if (challengeType.Equals("CHALL_CHAR"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeCharTry(winnerCount);
        }
        else if (challengeType.Equals("CHALL_COLABO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboTry(winnerCount);
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeTry", new Dictionary<string, object>()
            {
                { "Type", challengeType },
                { "WinnerCount", winnerCount }
            });
    }

    /// <summary>
    /// Uses the same guards and type dispatch as EnterChallengeTry but calls the per-type Fail
    /// methods of IGAWorksManager. The win count reported is whatever CurrentChallengeInfo holds
    /// when this runs.
    /// </summary>
    public void EnterChallengeTryFailed()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance == null || 
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType))
        {
            return;
        }

        string challengeType = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType;
        int winnerCount = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount;

        if (challengeType.Equals("CHALL_HERO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroFail(winnerCount);
        }
        else if (challengeType.Equals("CHALL_OOPARTS"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsFail(winnerCount);
        }
        else if (challengeType.Equals("CHALL_CHAR"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeCharFail(winnerCount);
        }
        else if (challengeType.Equals("CHALL_COLABO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboFail(winnerCount);
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeTryFailed", new Dictionary<string, object>()
            {
                { "Type", challengeType },
                { "WinnerCount", winnerCount }
            });
    }

    /// <summary>
    /// Mirrors EnterChallengeTryFailed with the per-type Continue methods. Unknown types again
    /// reach only the Unity event.
    /// </summary>
    public void EnterChallengeContinue()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance == null ||
            SingletonGO<UserAccount>.Instance.CurrentChallengeInfo == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType))
        {
            return;
        }

        string challengeType = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType;
        int winnerCount = SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount;

        if (challengeType.Equals("CHALL_HERO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeHeroContinue(winnerCount);
        }
        else if (challengeType.Equals("CHALL_OOPARTS"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeOpartsContinue(winnerCount);
        }
        else if (challengeType.Equals("CHALL_CHAR"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeCharContinue(winnerCount);
        }
        else if (challengeType.Equals("CHALL_COLABO"))
        {
            MonoSingleton<IGAWorksManager>.Instance.ChallengeColaboContinue(winnerCount);
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterChallengeContinue", new Dictionary<string, object>()
            {
                { "Type", challengeType },
                { "WinnerCount", winnerCount }
            });

    }

    // MARK: Story
    public void StoryBook()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Only the story book screen notifies IGAWorksManager. The chapter, play, result, replay
        // and next-play screens go to Firebase and Unity only.
        MonoSingleton<IGAWorksManager>.Instance.VisitStoryBook();
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_book");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryBook");
    }

    public void StoryChapter()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_chapter");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryChapter");
    }

    public void StoryPlay()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_play");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryPlay");
    }

    public void StoryResult()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_result");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryResult");
    }

    public void StoryReplay()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_ingame_replay");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryReplay");
    }

    public void StoryNextPlay()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_story_result_playnext");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryNextPlay");
    }

    // MARK: Shop
    public void EnterGoodsShop(int category)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // Only categories 2, 3 and 4 are reported. Each has its own Firebase event and a Unity
        // EnterGoodsShop event whose Category label is MarbleGem, Gold or Balloon. Any other value
        // sends nothing to either sink.
        if (category == 2)
        {
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gshop_marblegem");

            MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGoodsShop",
                "Category", "MarbleGem");
        }
        else if (category == 3)
        {
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gshop_gold");

            MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGoodsShop",
                "Category", "Gold");
        }
        else if (category == 4)
        {
            MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_gshop_balloon");

            MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterGoodsShop",
                "Category", "Balloon");
        }
    }

    /// <summary>
    /// Shop tabs are reported by number: 0, 3, 4 and 5 map to the Candidate, Character, Ooparts and
    /// BlackMarket labels. Any other category falls through the switch and is ignored.
    /// </summary>
    public void EnterShop(int category)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        switch (category)
        {
            case 0:
                {
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_candidate");

                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop",
                       "Category", "Candidate");
                }
                break;
            case 3:
                {
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_char");

                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop",
                       "Category", "Character");
                }
                break;
            case 4:
                {
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_ooparts");

                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop",
                       "Category", "Ooparts");
                }
                break;
            case 5:
                {
                    // The black-market tab is the only shop tab that also notifies
                    // IGAWorksManager, through VisitBlackMarket.
                    MonoSingleton<IGAWorksManager>.Instance.VisitBlackMarket();
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_shop_blackmarket");

                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterShop",
                     "Category", "BlackMarket");
                }
                break;
        }
    }

    // MARK: Mail
    public void MailPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_mailbox");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("MailPopUp");
    }


    public void SettingPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_setting");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("SettingPopUp");
    }

    public void MissionPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_mission");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("MissionPopUp");
    }


    public void AchievementPopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_achievement");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("AchievementPopUp");
    }

    public void NoticePopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_notice");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("NoticePopUp");
    }

    public void GuidePopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_guide");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("GuidePopUp");
    }

    public void CafePopUp()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // The Firebase name contains the accented character é, so queries for this event need that
        // exact spelling.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_café");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("CafePopUp");
    }

    public void EnterAdventure()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure");
    }

    public void EnterAdventureType(int adventureType)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // adventureType is cast to LobbyUI_AdventureMenu.AdventureMenuType, and only its three
        // adventure members are reported. Any other value, including out-of-range integers,
        // matches no case and sends nothing.
        switch ((LobbyUI_AdventureMenu.AdventureMenuType)adventureType)
        {
            case LobbyUI_AdventureMenu.AdventureMenuType.SpaceAdventure:
                {
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore_space");

                    // The Unity event reuses the name EnterAdventure, so the plain screen entry
                    // and the adventure-type choice share one event name and are told apart by
                    // whether a Type parameter is present.
                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure", "Type", "Space");
                }
                break;
            case LobbyUI_AdventureMenu.AdventureMenuType.RuinsAdventure:
                {
                    // RuinsAdventure is reported as historic in both sinks: scr_explore_historic
                    // in Firebase and Type Historic in Unity.
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore_historic");

                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure", "Type", "Historic");
                }
                break;
            case LobbyUI_AdventureMenu.AdventureMenuType.TimeAdventure:
                {
                    MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_explore_time");

                    MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterAdventure", "Type", "Time");
                }
                break;
        }
    }
    public void EnterSocial()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // The social screens from here down to friend management go to Firebase and Unity only,
        // under scr_social_ names.
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocial");
    }

    public void EnterSocialBattle()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_battle");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialBattle");
    }

    public void EnterSocialBattlePlay()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_battle_play");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialBattlePlay");
    }

    public void EnterSocialBattleResult()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_battle_result");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialBattleResult");
    }

    public void EnterSocialFriendManage()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_friendmng");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialFriendManage");
    }

    public void EnterSocialInviteFriend()
    {
        MonoSingleton<FirebaseManager>.Instance.LogEvent("scr_social_invitefriend");

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("EnterSocialInviteFriend");
    }

    /// <summary>
    /// Resolves a user-owned card to a name in three lookups: the owned-character inventory by user
    /// index, the card table by CharIdx, and the character table by the card row's ResIdx. A null
    /// at any step returns before IGAWorksManager or Unity is told, so an equip whose card cannot
    /// be found in the inventory is never reported.
    /// </summary>
    public void DeckEquipCharacter(int userCharIndex)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        UserCharCard tempUserCharInfo = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(userCharIndex);
        if (tempUserCharInfo == null)
        {
            return;
        }

        // Both table hops are needed because the name string index lives on the character row,
        // which is keyed by the card row's ResIdx and not by the owned card's CharIdx.
        CCharCardInfo tempCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tempUserCharInfo.CharIdx, true);
        if (tempCharCardInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempCharCardInfo.ResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        // IGAWorksManager receives only the name. The grade, from the card table row, and the
        // level, from the user's own card, go to Unity alone.
        MonoSingleton<IGAWorksManager>.Instance.DeckEquipCharacter(SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx));

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DeckEquipCharacter", new Dictionary<string, object>()
            {
                { "Name", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) },
                { "Grade", tempCharCardInfo.Grade },
                { "Level", tempUserCharInfo.Level }
            });
    }

    /// <summary>
    /// Needs one fewer lookup than the character version because the oparts table row holds
    /// NameStrIdx directly. The user's Oopart supplies OpartIdx and Level, and the table row
    /// supplies the name and grade. Either lookup failing ends the method silently.
    /// </summary>
    public void DeckEquipOparts(int userOpartsIndex)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // OopartsInven is searched by the user-side index passed in. The returned Oopart's
        // OpartIdx, not that index, is the key for the oparts table.
        Oopart tempOpartInfo = SingletonGO<UserAccount>.Instance.OopartsInven.GetSlotByUserIndex(userOpartsIndex);
        if (tempOpartInfo == null)
        {
            return;
        }

        CCharOopartsInfo tempOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(tempOpartInfo.OpartIdx, true);
        if (tempOopartsInfo == null)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.DeckEquipOparts(SingletonGO<StrMGR>.Instance.GetString(tempOopartsInfo.NameStrIdx));

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DeckEquipOparts", new Dictionary<string, object>()
            {
                { "Name", SingletonGO<StrMGR>.Instance.GetString(tempOopartsInfo.NameStrIdx) },
                { "Grade", tempOopartsInfo.grade },
                { "Level", tempOpartInfo.Level }
            });
    }

    /// <summary>
    /// Walks hero slot, hero table row, then character row, the same chain GetHeroName uses, but
    /// returns on a missing row instead of sending an empty name. Only Unity is told, and its Grade
    /// is the hero table's Stars value.
    /// </summary>
    public void DeckEquipHero(int userHeroIndex)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CharHero tempUserHeroInfo = SingletonGO<UserAccount>.Instance.HeroSkillInven.GetSlotByUserIndex(userHeroIndex);
        if (tempUserHeroInfo == null)
        {
            return;
        }

        CCharHeroInfo tempCharHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(tempUserHeroInfo.HeroIdx, true);
        if (tempCharHeroInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempCharHeroInfo.charResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DeckEquipHero", new Dictionary<string, object>()
            {
                { "Name", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) },
                { "Grade", tempCharHeroInfo.Stars }
            });
    }

    /// <summary>
    /// The inventory and tables are used only for the name and grade. The Level sent is the
    /// caller's resultLevel, not the Level stored on the user's card, so the caller decides which
    /// level the event shows.
    /// </summary>
    public void ChatacterEnchantResult(int userCharIndex, int resultLevel)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        UserCharCard tempUserCharInfo = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(userCharIndex);
        if (tempUserCharInfo == null)
        {
            return;
        }

        CCharCardInfo tempCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tempUserCharInfo.CharIdx, true);
        if (tempCharCardInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempCharCardInfo.ResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        // Only Unity receives enchant results for characters; IGAWorksManager and Firebase are not
        // called here.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChatacterEnchantResult", new Dictionary<string, object>()
            {
                { "Name", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) },
                { "Grade", tempCharCardInfo.Grade },
                { "Level", resultLevel }
            });
    }

    /// <summary>
    /// Expects exactly two material user indices; a null list, any other count or a null result
    /// card returns at once. Both materials are looked up in the owned-character inventory, so this
    /// has to run while both material cards can still be found there. If any inventory or table
    /// lookup yields null, no event is sent.
    /// </summary>
    public void ChatacterComposeResult(List<int> materials, UserCharCard charCard)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (materials == null || materials.Count != 2 || charCard == null)
        {
            return;
        }

        // materials[0] and materials[1] are user inventory indices, the same kind
        // DeckEquipCharacter takes, not card or table indices.
        UserCharCard tempMaterialUserCharInfo1 = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(materials[0]);
        UserCharCard tempMaterialUserCharInfo2 = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.GetSlotByUserIndex(materials[1]);
        if (tempMaterialUserCharInfo1 == null || tempMaterialUserCharInfo2 == null)
        {
            return;
        }

        CCharCardInfo tempCharCardInfoMaterial1 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tempMaterialUserCharInfo1.CharIdx, true);
        CCharCardInfo tempCharCardInfoMaterial2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tempMaterialUserCharInfo2.CharIdx, true);
        if (tempCharCardInfoMaterial1 == null || tempCharCardInfoMaterial2 == null)
        {
            return;
        }

        CCharInfo tempCharInfoMaterial1 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempCharCardInfoMaterial1.ResIdx);
        CCharInfo tempCharInfoMaterial2 = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempCharCardInfoMaterial2.ResIdx);
        if (tempCharInfoMaterial1 == null || tempCharInfoMaterial2 == null)
        {
            return;
        }

        // The result card is not looked up in the inventory. Its own CharIdx feeds the card table,
        // so the result does not have to be in the inventory for the event to be sent.
        CCharCardInfo tempCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCard.CharIdx, true);
        if (tempCharCardInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempCharCardInfo.ResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        // The payload carries both material names, the result name and the result card's table
        // grade. It includes no material grades or levels.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChatacterComposeResult", new Dictionary<string, object>()
            {
                { "MaterialName1", SingletonGO<StrMGR>.Instance.GetString(tempCharInfoMaterial1.CharNameStrIdx) },
                { "MaterialName2", SingletonGO<StrMGR>.Instance.GetString(tempCharInfoMaterial2.CharNameStrIdx) },
                { "ComposeName", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) },
                { "ComposeGrade", tempCharCardInfo.Grade }
            });
    }

    /// <summary>
    /// Takes table indices for both target and material, with their levels as separate arguments,
    /// so nothing here depends on the user's current oparts inventory. Both table rows must exist
    /// for the event to go out. success is sent under Result, alongside each side's name, grade and
    /// level.
    /// </summary>
    public void OpartsEnchantResult(bool success, int targetOpartsIndex, int targetOpartsLevel, int materialOpartsIndex, int materialOpartsLevel)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CCharOopartsInfo tempTargetOpart = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(targetOpartsIndex, true);
        if (tempTargetOpart == null)
        {
            return;
        }

        CCharOopartsInfo tempMaterialOpart = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(materialOpartsIndex, true);
        if (tempMaterialOpart == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsEnchantResult", new Dictionary<string, object>()
            {
                { "TargetName", SingletonGO<StrMGR>.Instance.GetString(tempTargetOpart.NameStrIdx) },
                { "TargetGrade", tempTargetOpart.grade },
                { "TargetLevel", targetOpartsLevel },
                { "Result", success },
                { "SourceName", SingletonGO<StrMGR>.Instance.GetString(tempMaterialOpart.NameStrIdx) },
                { "SourceGrade", tempMaterialOpart.grade },
                { "SourceLevel", materialOpartsLevel }
            });
    }

    /// <summary>
    /// A list that is null or not exactly two long, a null result, or a missing table row for any
    /// of the three oparts returns without sending anything.
    /// </summary>
    public void OpartsComposeResult(List<int> materials, Oopart resultOpart)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        if (materials == null || materials.Count != 2 || resultOpart == null)
        {
            return;
        }

        // The two materials are passed straight to the oparts table as table indices, unlike
        // ChatacterComposeResult, which resolves its materials through the user's inventory.
        CCharOopartsInfo tempMaterialOpart1 = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(materials[0], true);
        CCharOopartsInfo tempMaterialOpart2 = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(materials[1], true);
        if (tempMaterialOpart1 == null || tempMaterialOpart2 == null)
        {
            return;
        }

        CCharOopartsInfo tempResultOpart = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(resultOpart.OpartIdx, true);
        if (tempResultOpart == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("OpartsComposeResult", new Dictionary<string, object>()
            {
                { "SourceName1", SingletonGO<StrMGR>.Instance.GetString(tempMaterialOpart1.NameStrIdx) },
                { "SourceName2", SingletonGO<StrMGR>.Instance.GetString(tempMaterialOpart2.NameStrIdx) },
                { "TargetName", SingletonGO<StrMGR>.Instance.GetString(tempResultOpart.NameStrIdx) },
                { "TargetGrade", tempResultOpart.grade }
            });
    }

    /// <summary>
    /// IGAWorksManager is told about the purchase before any table lookup, so it hears of every
    /// call that passes the flag check, even when the dice index has no row. Unity is told only
    /// when both the dice row and its resource row exist.
    /// </summary>
    public void BuyDice(int diceIndex, int buyGoods)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.DiceBuy(diceIndex);

        CDiceInfo tempDiceInfo =  SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
        if (tempDiceInfo == null)
        {
            return;
        }

        CResDIceInfo tempDiceResInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(tempDiceInfo.ResIdx);
        if (tempDiceResInfo == null)
        {
            return;
        }

        // buyGoods chooses the price reported. Exactly 100001 selects BuyPriceCashe, and every
        // other value selects BuyPriceGold. For example, buyGoods 100001 with a BuyPriceCashe of
        // 300 sends 300 under the Cose key, along with the goods value itself.
        long buyCost = buyGoods == 100001 ? tempDiceInfo.BuyPriceCashe : tempDiceInfo.BuyPriceGold;

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("BuyDice", new Dictionary<string, object>()
            {
                { "DiceName", SingletonGO<StrMGR>.Instance.GetString(tempDiceInfo.DiceNameStrIdx) },
                { "Goods", buyGoods },
                { "Cose", buyCost }
            });
    }

    /// <summary>
    /// Follows the same order as BuyDice: the IGAWorksManager level-up goes out first with the raw
    /// index. The dice row is then looked up only to name the Unity event, whose Level is the
    /// caller's resultLevel.
    /// </summary>
    public void DiceEnchantResult(int diceIndex, int resultLevel)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.DiceLevelUp(diceIndex);

        CDiceInfo tempDiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
        if (tempDiceInfo == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("DiceEnchantResult", new Dictionary<string, object>()
            {
                { "DiceName", SingletonGO<StrMGR>.Instance.GetString(tempDiceInfo.DiceNameStrIdx) },
                { "Level", resultLevel }
            });
    }

    /// <summary>
    /// IGAWorksManager receives the raw hero index before any lookup. Unity receives the hero name,
    /// resolved from the hero row through charResIdx to the character row, and only when both rows
    /// exist.
    /// </summary>
    public void HeroGet(int heroIndex)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.HeroGet(heroIndex);

        CCharHeroInfo tempHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
        if (tempHeroInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempHeroInfo.charResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("HeroGet", new Dictionary<string, object>()
            {
                { "HeroName", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) }
            });
    }

    /// <summary>
    /// level is passed through from the caller and reaches only Unity; IGAWorksManager gets just
    /// the hero index.
    /// </summary>
    public void HeroLevelup(int heroIndex, int level)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.HeroLevelup(heroIndex);

        CCharHeroInfo tempHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
        if (tempHeroInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempHeroInfo.charResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("HeroLevelup", new Dictionary<string, object>()
            {
                { "HeroName", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) },
                { "Level", level }
            });
    }

    /// <summary>
    /// The Grade sent to Unity is Stars from the hero table row for heroIndex, read at call time,
    /// not a value passed by the caller.
    /// </summary>
    public void HeroUpgrade(int heroIndex)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.HeroUpgrade(heroIndex);

        CCharHeroInfo tempHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIndex, true);
        if (tempHeroInfo == null)
        {
            return;
        }

        CCharInfo tempCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(tempHeroInfo.charResIdx);
        if (tempCharInfo == null)
        {
            return;
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("HeroUpgrade", new Dictionary<string, object>()
            {
                { "HeroName", SingletonGO<StrMGR>.Instance.GetString(tempCharInfo.CharNameStrIdx) },
                { "Grade", tempHeroInfo.Stars }
            });
    }

    /// <summary>
    /// The payload keys do not match the parameter names: chapterIndex is sent as ThemeNum and
    /// stageIndex as ChapterNum. Chapter 2, stage 5 therefore appears in Unity as ThemeNum 2,
    /// ChapterNum 5. StoryPlayResult uses the same mapping.
    /// </summary>
    public void StoryPlayBegin(int chapterIndex, int stageIndex, int currentStarCount)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.StoryBegin(chapterIndex, stageIndex, currentStarCount);

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryPlayBegin", new Dictionary<string, object>()
            {
                { "ThemeNum", chapterIndex },
                { "ChapterNum", stageIndex },
                { "StarCount", currentStarCount }
            });
    }

    /// <summary>
    /// IGAWorksManager's StoryClear is called only for a win, with the stars earned. The Unity
    /// event is sent for wins and losses alike and carries the outcome, clear condition, turn count
    /// and stars.
    /// </summary>
    public void StoryPlayResult(int chapterIndex, int stageIndex, bool winner, int clearCondition, int lastTurns, int resultStars)
    {
        if (winner)
        {
            MonoSingleton<IGAWorksManager>.Instance.StoryClear(chapterIndex, stageIndex, resultStars);
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("StoryPlayResult", new Dictionary<string, object>()
            {
                { "ThemeNum", chapterIndex },
                { "ChapterNum", stageIndex },
                { "Winner", winner },
                { "ClearCondition", clearCondition },
                { "Turns", lastTurns },
                { "StarCount", resultStars }
            });
    }

    /// <summary>
    /// settingInfo must not be null, since StageNum and MapSize are read from it when the payload
    /// is built. The player count and start-item flags sent are derived below rather than passed
    /// through.
    /// </summary>
    public void VersusBegin(bool team, CSettingInfo settingInfo, int playerCount, List<int> startItems)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        
        // Team games always report 22, whatever playerCount is. In solo games a playerCount of 1
        // is reported as 0, and any other count is reported unchanged. For example, a team game
        // with 4 players reports 22, solo with 1 reports 0, and solo with 4 reports 4.
        int realPlayerCount = playerCount;
        if (team)
        {
            realPlayerCount = 22;
        }
        else
        {
            if (playerCount == 1)
            {
                realPlayerCount = 0;
            }
        }

        // Each start-item slot starts at -1 and becomes 1 when the list has an entry at that
        // position; the item values themselves are never read. A list of two items gives 1, 1, -1,
        // and a null or empty list leaves all three at -1. Entries after the third are looped over
        // but change nothing.
        int startItem1 = -1;
        int startItem2 = -1;
        int startItem3 = -1;

        if (startItems != null)
        {
            for (int i = 0; i < startItems.Count; i++)
            {
                if (i == 0)
                {
                 startItem1 = 1;
                }
                if (i == 1)
                {
                    startItem2 = 1;
                }
                if (i == 2)
                {
                    startItem3 = 1;
                }
            }
        }

        // PlayerCount carries the mapped value from above, and StartItem1 to StartItem3 carry the
        // slot flags, so the event never contains the raw player count or the item ids.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("VersusBegin", new Dictionary<string, object>()
            {
                { "ArenaNum", settingInfo.StageNum },
                { "MapSize", settingInfo.MapSize },
                { "PlayerCount", realPlayerCount },
                { "StartItem1", startItem1 },
                { "StartItem2", startItem2 },
                { "StartItem3", startItem3 }
            });
    }

    /// <summary>
    /// Repeats VersusBegin's player-count mapping, so begin and result events for the same match
    /// report the same PlayerCount. settingInfo must again be non-null.
    /// </summary>
    public void VersusResult(bool team, CSettingInfo settingInfo, int playerCount, bool winner, int clearCondition, int lastTurns, int playTime)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        int realPlayerCount = playerCount;
        if (team)
        {
            realPlayerCount = 22;
        }
        else
        {
            if (playerCount == 1)
            {
                realPlayerCount = 0;
            }
        }

        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("VersusResult", new Dictionary<string, object>()
            {
                { "ArenaNum", settingInfo.StageNum },
                { "MapSize", settingInfo.MapSize },
                { "PlayerCount", realPlayerCount },
                { "Winner", winner },
                { "ClearCondition", clearCondition },
                { "Turns", lastTurns },
                { "PlayTime", playTime }
            });
    }

    /// <summary>
    /// Passed unchanged to IGAWorksManager.RewardFromChest. The members have no explicit values, so
    /// they are numbered from zero in order, Invalid 0 through Gem 3, and inserting a member shifts
    /// the numbers of those after it.
    /// </summary>
    public enum eBattleChestRewardMode
    {
        Invalid,
        WaitingTime,
        Key,
        Gem,
    }

    public void BeginChestOpening()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.BeginChestOpening();
    }

    public void RewardFromChest(eBattleChestRewardMode mode)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.RewardFromChest(mode);
    }

    /// <summary>
    /// Reads everything from UserAccount.CurrentChallengeInfo and dereferences it without a null
    /// check, so it must be set before this runs. The event is sent only when the challenge kind
    /// index has a row in ChallengeKindInfoData.
    /// </summary>
    public void ChallengeBegin()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex);
        if (kindInfo == null)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_HERO"))
        {
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_OOPARTS"))
        {
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_CHAR"))
        {
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_COLABO"))
        {
        }

        // Heroname passes BasicHeroIdx to GetResHeroName, so that field is used as a character
        // resource index. An unknown index sends an empty string rather than stopping the event.
        MonoSingleton<UnityAnalyticsManager>.Instance.CustomEvent("ChallengeBegin", new Dictionary<string, object>()
            {
                { "ChallengeType", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType },
                { "WinnerCount", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.WinnerCount },
                { "LoseCount", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.LoseCount },
                { "EnterCost", SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.EnterCost },
                { "Heroname", GetResHeroName(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.BasicHeroIdx) }
            });
    }

    public void ChallengeResult(ChallengeResultInfo resultInfo)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // resultInfo and CurrentChallengeInfo must both be non-null, since their fields are read
        // before any check.
        bool clear = resultInfo.IsWin;
        int resultType = resultInfo.ResultType;
        int turnCount = resultInfo.LastTurn;
        int playTime = resultInfo.PlayTime;

        CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex);
        if (kindInfo == null)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_HERO"))
        {
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_OOPARTS"))
        {
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_CHAR"))
        {
        }
        else if (SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_COLABO"))
        {
        }
    }

    /// <summary>
    /// The table row for adventureIndex and the user's adventure detail list must both exist;
    /// otherwise nothing is sent to any sink.
    /// </summary>
    public void ExploreBegin(int adventureType, int adventureIndex)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.AdventureInfoData.FindFromIndex(adventureIndex);
        if (adventureInfo == null)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList == null)
        {
            return;
        }

        string adventureMode = string.Empty;

        // adventureType is cast to GameCommon.AdventureType. SPACE, HISTORIC and TIME each call
        // their own IGAWorksManager explore method with adventureIndex, and other values call
        // none.
        switch ((GameCommon.AdventureType)adventureType)
        {
            case GameCommon.AdventureType.SPACE:
                MonoSingleton<IGAWorksManager>.Instance.ExploreSpace(adventureIndex);
                adventureMode = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_SPACE");
                break;
            case GameCommon.AdventureType.HISTORIC:
                MonoSingleton<IGAWorksManager>.Instance.ExploreHistoric(adventureIndex);
                adventureMode = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_HISTORIC");
                break;
            case GameCommon.AdventureType.TIME:
                MonoSingleton<IGAWorksManager>.Instance.ExploreTime(adventureIndex);
                adventureMode = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_TIME");
                break;
        }

        string weekDay = string.Empty;
        for (int i = 0; i < SingletonGO<UserAccount>.Instance.m_AdventureDetailList.Count; ++i)
        {
            if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].AdventureIdx == adventureIndex)
            {
                weekDay = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].NextOpenTime)) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 229);
                break;
            }
        }
    }

    public void ExploreFastComplete(int adventureType, int adventureIndex, int useZem, int remainTime)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.AdventureInfoData.FindFromIndex(adventureIndex);
        if (adventureInfo == null)
        {
            return;
        }

        if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList == null)
        {
            return;
        }

        string adventureMode = string.Empty;

        switch ((GameCommon.AdventureType)adventureType)
        {
            case GameCommon.AdventureType.SPACE: adventureMode = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_SPACE"); break;
            case GameCommon.AdventureType.HISTORIC: adventureMode = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_HISTORIC"); break;
            case GameCommon.AdventureType.TIME: adventureMode = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, "OUT_TITLE_EXPEDITION_TIME"); break;
        }

        string weekDay = string.Empty;
        for (int i = 0; i < SingletonGO<UserAccount>.Instance.m_AdventureDetailList.Count; ++i)
        {
            if (SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].AdventureIdx == adventureIndex)
            {
                weekDay = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(SingletonGO<UserAccount>.Instance.m_AdventureDetailList[i].NextOpenTime)) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 229);
                break;
            }
        }
    }

    public void ShopBuyProductTry(Product product)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    /// <summary>
    /// Reports purchases to IGAWorksManager only, choosing a method from the product's ShopType and
    /// its shop table row. product must not be null. Any other shop type, a missing row or an
    /// unmatched id sends nothing.
    /// </summary>
    public void ShopBuyProduct(Product product)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        // ShopType 1 is looked up in ShopGoodsData and dispatched on ItemIdx. ShopType 2 is looked
        // up in ShopNormalData and dispatched on ItemType instead.
        if (product.ShopType == 1)
        {
            // 일반상품
            CShopItem itemInfo = SingletonGO<TableMGR>.Instance.ShopGoodsData.FindFromProductIdx(product.ProductIdx);
            if (itemInfo != null)
            {
                if (itemInfo.ItemIdx == 100002)
                {
                    // 금화
                    MonoSingleton<IGAWorksManager>.Instance.BuyGold(product.ProductIdx);
                }
                else if (itemInfo.ItemIdx == 100003)
                {
                    // ItemIdx 100003 goes to BuyBalloon. The checks compare exact ids, so a row
                    // whose id is not one of the three tested here is not reported.
                    MonoSingleton<IGAWorksManager>.Instance.BuyBalloon(product.ProductIdx);
                }
                else if (itemInfo.ItemIdx == 100001)
                {
                    // 보석
                    MonoSingleton<IGAWorksManager>.Instance.BuyGem(product.ProductIdx);
                }
            }
        }
        else if (product.ShopType == 2)
        {
            // 일일+고정
            CShopItem itemInfo = SingletonGO<TableMGR>.Instance.ShopNormalData.FindFromProductIdx(product.ProductIdx);
            if (itemInfo != null)
            {
                // ItemType 71 goes to GachaCharacter, and 81, 82 or 83 go to GachaOparts; every
                // other item type is ignored.
                if (itemInfo.ItemType == 71)
                {
                    // 캐릭터
                    MonoSingleton<IGAWorksManager>.Instance.GachaCharacter(product.ProductIdx);
                }
                else if (itemInfo.ItemType == 81 ||
                         itemInfo.ItemType == 82 ||
                         itemInfo.ItemType == 83)
                {
                    // 유물
                    MonoSingleton<IGAWorksManager>.Instance.GachaOparts(product.ProductIdx);
                }
            }
        }
    }


    /// <summary>
    /// IGAWorksManager receives the team flag and playerCount as given, without the player-count
    /// mapping that VersusBegin applies.
    /// </summary>
    public void SocialBegin(bool team, int arenaNum, int mapSize, int playerCount)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.SocialBegin(team, playerCount);
    }

    public void SocialResult(bool team, CSettingInfo settingInfo, int playerCount, bool winner, int clearCondition, int lastTurns, int playTime)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    /// <summary>
    /// The friend request, accept and reject methods are plain forwards to IGAWorksManager behind
    /// the flag check. No other sink is told about these friend actions.
    /// </summary>
    public void SocialSendFriendRequest()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.SocialSendFriendRequest();
    }

    public void SocialAcceptFriend()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.SocialAcceptFriend();
    }

    public void SocialRejectFriend()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        MonoSingleton<IGAWorksManager>.Instance.SocialRejectFriend();
    }

    public void BlackMarketBuyTry(BlackShopProduct product)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(product.ItemIdx); 
        if (itemInfo == null)
        {
            return;
        }


    }

    public void BlackMarketBuy(BlackShopProduct product)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(product.ItemIdx);
        if (itemInfo == null)
        {
            return;
        }
    }

    public void BlackMarketRefresh(int refreshCount)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void PeriodItemBuyTry(WebResponseShopList.RentalProducts product)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CCharOopartsInfo itemInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(product.ItemIdx, true);
        if (itemInfo == null)
        {
            return;
        }


    }

    public void PeriodItemBuy(WebResponseShopList.RentalProducts product)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

        CCharOopartsInfo itemInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(product.ItemIdx, true);
        if (itemInfo == null)
        {
            return;
        }
    }

    public void UserPropertyCharMaxGrade(int grade)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyHeroMaxGrade(int grade)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyOpartsMaxGrade(int grade)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyMarbleGem(long marbleGem)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyGold(long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyBalloon(long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyTrophy(long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyGameFriends(long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyFacebookFriends(long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyVersusTimes(long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void UserPropertyChallengeTimes(string challengeType, long target)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }


    public void GoogleLoginBegin()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void GoogleLoginComplete()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void GoogleLoginFail()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void GoogleLoginFail(int code)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void GoogleLoginFail(string market)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void GoogleLoginSuccess(string market)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void FacebookInitFailed()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void FacebookLoginBegin()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void FacebookLoginComplete()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void FacebookLoginFail()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void FacebookLoginCancel()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void PatchDownloadStart()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void PatchDownloadComplete()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void CharacterChoiceBegin()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }
    }

    public void GodLikeLoginBegin()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void GodLikeLoginComplete()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void GodLikeLoginFail()
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }

    public void GodLikeLoginFail(string market)
    {
        if (EnableToAnalytics == false)
        {
            return;
        }

    }


}
