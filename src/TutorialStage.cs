/*
 * Runs a scripted board-game tutorial. Start loads the dice, characters and assets, then queues
 * twelve step coroutines. DOAction runs these one at a time, and each is paired by index with an
 * entry in tutorials. Each step attaches callbacks to the active content (OnStepStart,
 * OnStepFinished, OnFinished) and to OnDiceActionFinished; these advance the content, move pieces,
 * and finally call WaitNextAction, which increments actionIndex and starts the next step. Rolls
 * are scripted: OnDiceRelease picks fixed faces from actionIndex and the content's current step,
 * and PostProcess shows the result before firing OnDiceActionFinished. After the last step, or on
 * skip, the scene either refreshes user data through a chain of web requests or goes straight to
 * the lobby scene.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

/// <summary>
/// All tutorial state lives in fields shared by the step coroutines and their callbacks. The
/// handlers read actionIndex, activeTutorial, activeDice and activePlayer when they run, not when
/// they were created, so these fields must agree whenever a handler fires.
/// </summary>
public sealed class TutorialStage : MonoBehaviour
{
	/// <summary>
	/// Step coroutines in play order, filled once in Start. DOAction starts the entry at
	/// actionIndex. Calling an iterator method only creates the generator; its body runs when it is
	/// started.
	/// </summary>
	private List<IEnumerator> actions = new List<IEnumerator>();

	[SerializeField]
	private UIRoot[] uiRoots;

	[SerializeField]
	private Camera mainCamera;

	[SerializeField]
	private Transform uiRootNormal;

	[SerializeField]
	private Transform uiRootPopUp;

	[SerializeField]
	private Animator cloudAnimator;

	[SerializeField]
	private UIPanel fadePanel;

	[SerializeField]
	private UIPanel titlePanel;

	[SerializeField]
	private TutorialDiceButton diceButton;

	[SerializeField]
	private TutorialDice playerDice;

	[SerializeField]
	private TutorialDice enemyDice;

	[SerializeField]
	private TutorialDice dangerDice;

	[SerializeField]
	private TutorialDice destinyDice;

	[SerializeField]
	private UITutorialPlayerBar myPlayerBar;

	[SerializeField]
	private UITutorialPlayerBar enemyPlayerBar;

	[SerializeField]
	private TutorialDialog dialog;

	[SerializeField]
	private TutorialDialog dangerDialog;

	[SerializeField]
	private GameObject atlantisEffect;

	[SerializeField]
	private GameObject atlantisText;

	[SerializeField]
	private UILabel NameLabel;

	/// <summary>
	/// Content for each step, indexed by actionIndex in parallel with actions, so it needs at least
	/// as many entries as there are steps started. Awake hides every entry and Execute shows each
	/// one when its step begins.
	/// </summary>
	[SerializeField]
	private UITutorialInGameBase[] tutorials;

	[SerializeField]
	private UIPanel LoadingPanel;

	[SerializeField]
	private UIProgressBar loadingProgressBar;

	/// <summary>
	/// Content of the running step, which every step callback and the dice code read. It is
	/// assigned only in DOAction.
	/// </summary>
	private UITutorialInGameBase activeTutorial;

	/// <summary>
	/// Zero-based index of the running step: 0 is Action_Step1 and 11 is Action_Step12.
	/// OnDiceRelease and SetDiceVisible switch on it to pick scripted dice, so reordering actions
	/// shifts their cases.
	/// </summary>
	private int actionIndex;

	private DOTweenAnimation cameraMoveTween;

	/// <summary>
	/// Dice that PostProcess and DangerProcess wait on and turn to the front. It is set before each
	/// roll by OnDiceRelease, SetDiceVisible or a step callback.
	/// </summary>
	private TutorialDice activeDice;

	private Camera uiCamera;

	/// <summary>
	/// Fired by PostProcess after the rolled dice face the camera. DOAction clears it, so a handler
	/// from one step never runs in the next. Steps that roll automatically assign it right after
	/// calling OnDiceRelease, which is in time because PostProcess waits 1.5 seconds first.
	/// </summary>
	private UnityAction OnDiceActionFinished;

	private int playerTurn;

	private bool firstDanger;

	private TutorialPlayer player;

	private TutorialPlayer enemy;

	/// <summary>
	/// Hero piece, created hidden. Action_Step11 swaps it in for player and back again.
	/// </summary>
	private TutorialPlayer summons;

	/// <summary>
	/// Piece that rolls move and that balloons point at. It is player or enemy, or summons during
	/// part of Action_Step11.
	/// </summary>
	private TutorialPlayer activePlayer;

	/// <summary>
	/// Becomes true after the first miss on the critical roll at index 10, step 11. From then on,
	/// the next release there is accepted whatever value it reports.
	/// </summary>
	private bool diceFail;

	private int skipedStep;

	/// <summary>
	/// Guards OnClickSkip, so repeated taps start the user-info requests or the lobby load only
	/// once.
	/// </summary>
	private bool IsAPIDone;

	[SerializeField]
	private GameObject skipPopup;

	/// <summary>
	/// Runs before Start. It covers the screen with fadePanel at full alpha, hides both player bars
	/// and every content entry, and creates the block manager whose Initialized flag Start waits
	/// for.
	/// </summary>
	private void Awake()
	{
		diceFail = false;
		fadePanel.alpha = 1f;
		// This tween moves the view; Action_Step1 plays it at content step 5.
		cameraMoveTween = mainCamera.GetComponent<DOTweenAnimation>();
		// Passing true includes inactive children, so the popup camera is found even while
		// disabled.
		uiCamera = uiRootPopUp.GetComponentInChildren<Camera>(true);
		myPlayerBar.gameObject.SetActive(false);
		enemyPlayerBar.gameObject.SetActive(false);
		for (int i = 0; i < tutorials.Length; i++)
		{
			tutorials[i].gameObject.SetActive(false);
		}
		TutorialBlockManager.Create();
	}

	/// <summary>
	/// Tweens the panel's alpha linearly from its current value to 0 over duration seconds,
	/// starting after delay. The panel itself stays active.
	/// </summary>
	private void FadeOut(UIPanel target, float duration, float delay = 0f)
	{
		DOTween.To(() => target.alpha, delegate(float alpha)
		{
			target.alpha = alpha;
		}, 0f, duration).SetDelay(delay).SetEase(Ease.Linear);
	}

	/// <summary>
	/// Starts the step at actionIndex. Once the index passes the last step it does nothing, which
	/// is how the sequence ends. StartCoroutine runs the step's body up to its first yield, so code
	/// a step places before that yield runs before Execute shows the content, and code after it
	/// runs later.
	/// </summary>
	private void DOAction()
	{
		if (actions.Count > actionIndex)
		{
			Debug.LogWarning("Action Start ==> " + actions[actionIndex]);
			// Clears the previous step's dice handler so a roll in this step cannot trigger it.
			OnDiceActionFinished = null;
			activeTutorial = tutorials[actionIndex];
			skipedStep = -1;
			StartCoroutine(actions[actionIndex]);
			Execute();
		}
	}

	/// <summary>
	/// Loading and intro sequence. It sets UI scaling, queues the steps and waits for asset bundles
	/// and the block manager. It then creates the four dice and three pieces while the fade and
	/// cloud intro play, places the pieces and starts the first step.
	/// </summary>
	private IEnumerator Start()
	{
		MonoSingleton<AnalyticsManager>.Instance.TutorialBegin(3);
		// The background music id comes from the block manager's map settings, so its instance
		// must already exist; Awake creates it.
		MonoSingleton<SoundManager>.Instance.PlaySound(MonoSingleton<TutorialBlockManager>.Instance.MapSettingInfo.SoundBGMId, SoundInfoData.SoundType.UNKNOWN);
		int ratio = Config.ratio;
		for (int i = 0; i < uiRoots.Length; i++)
		{
			// A ratio of 1 stretches every UI root to fill; any other value keeps the aspect
			// ratio.
			uiRoots[i].UpdateScaleMode((ratio == 1) ? AppMGR.UIScaleMode.Fill : AppMGR.UIScaleMode.FitAspectRatio);
		}
		Config.AdjustAllCameraRenderSpaceToSafeArea();
		// These calls only create the generators. Each body runs when DOAction starts it, so the
		// fields it reads, such as activeTutorial, have their values from that moment.
		actions.Add(Action_Step1());
		actions.Add(Action_Step2());
		actions.Add(Action_Step3());
		actions.Add(Action_Step4());
		actions.Add(Action_Step5());
		actions.Add(Action_Step6());
		actions.Add(Action_Step7());
		actions.Add(Action_Step8());
		actions.Add(Action_Step9());
		actions.Add(Action_Step10());
		actions.Add(Action_Step11());
		actions.Add(Action_Step12());
		diceButton.OnDicePress = OnDicePress;
		diceButton.OnDiceRelease = OnDiceRelease;
		// Bundles must be ready before the dice and character models below are loaded from them.
		if (!AssetBundleManager.IsInitialized)
		{
			yield return MonoSingleton<AssetBundleManager>.Instance.Initialize();
		}
		while (!MonoSingleton<TutorialBlockManager>.Instance.Initialized)
		{
			yield return null;
		}
		// Indexing blocks requires the manager to be initialized, which the wait above ensures.
		// This places the vehicle that Action_Step8 later moves.
		MonoSingleton<TutorialResource>.Instance.ColumbiaVehicle.SetBlock(MonoSingleton<TutorialBlockManager>.Instance[14]);
		// Dice id used when there is no user info or no current dice.
		int playerDiceIndex = 10100;
		if (SingletonGO<UserAccount>.Instance.UserInfo != null && SingletonGO<UserAccount>.Instance.UserInfo.CurDice != null)
		{
			playerDiceIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDice.DiceIdx;
		}
		// The dice are created in sequence; each CreateDice coroutine finishes before the next one
		// starts.
		yield return StartCoroutine(playerDice.CreateDice(playerDiceIndex));
		yield return StartCoroutine(enemyDice.CreateDice(10800));
		yield return StartCoroutine(dangerDice.CreateDice(44400));
		yield return StartCoroutine(destinyDice.CreateDice(99900));
		// The fade starts after a 1 second delay and this coroutine does not wait for it. The
		// cloud animation therefore begins 0.3 seconds in, while the panel is still opaque.
		FadeOut(fadePanel, 1f, 1f);
		yield return new WaitForSeconds(0.3f);
		cloudAnimator.Play("Stage_Cloud_Ani");
		MonoSingleton<SoundManager>.Instance.PlaySound("IN_INTO_GAME", SoundInfoData.SoundType.FX);
		// Hides the cloud object 2 seconds after its animation starts, independently of the rest
		// of this coroutine.
		StartCoroutine(Delayed(2f, delegate
		{
			cloudAnimator.gameObject.SetActive(false);
		}));
		yield return new WaitForSeconds(1f);
		// Falls back to a fixed character when there is no deck.
		if (SingletonGO<UserAccount>.Instance.UserInfo != null && SingletonGO<UserAccount>.Instance.UserInfo.CurDeck != null)
		{
			yield return StartCoroutine(CreatePlayer(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx));
		}
		else
		{
			yield return StartCoroutine(CreatePlayer(10104));
		}
		// The enemy and hero ids are fixed; only the player's character can come from the deck.
		yield return StartCoroutine(CreateEnemy(10404));
		yield return StartCoroutine(CreateSummons(100605));
		// Both pieces share the start block. Their positions are set to slots 0 and 1 of that
		// block, after WarpBlock placed them in the create methods.
		TutorialBlock tutorialBlock = MonoSingleton<TutorialBlockManager>.Instance.GetStartBlock();
		player.transform.position = tutorialBlock.GetPosition(0);
		enemy.transform.position = tutorialBlock.GetPosition(1);
		DOAction();
	}

	/// <summary>
	/// Escape toggles the skip popup: it closes the popup if shown, otherwise opens it. Actually
	/// skipping still requires OnClickSkip.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (skipPopup.activeSelf)
			{
				OnClickCancel();
			}
			else
			{
				OnClickSkipBtn();
			}
		}
	}

	/// <summary>
	/// Looks up the character card, then its resource row for the model name, and instantiates that
	/// model from the bundle at the character path. It adds a kinematic, gravity-free rigidbody and
	/// a trigger capsule, so the piece can take part in trigger contacts without physics moving it.
	/// It then gives the piece color index 0, puts it on the start block and attaches the first
	/// player board.
	/// </summary>
	private IEnumerator CreatePlayer(int charId)
	{
		TutorialBlock tutorialBlock = MonoSingleton<TutorialBlockManager>.Instance.GetStartBlock();
		CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charId, true);
		CResCharCardInfo resCharCardByIdx = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charCardInfoByIdx.CardIdx);
		string model = resCharCardByIdx.Model;
		GameObject gameObject = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("character", model), model, null, true);
		Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		player = gameObject.AddComponent<TutorialPlayer>();
		CapsuleCollider capsuleCollider = gameObject.AddComponent<CapsuleCollider>();
		capsuleCollider.isTrigger = true;
		player.ColorIndex = 0;
		player.WarpBlock(tutorialBlock);
		player.SetUnderBoard(MonoSingleton<TutorialResource>.Instance.PlayerBoard1);
		yield return null;
	}

	/// <summary>
	/// Same construction as CreatePlayer, but with color index 1 and PlayerBoard2.
	/// </summary>
	private IEnumerator CreateEnemy(int charId)
	{
		CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charId, true);
		CResCharCardInfo resCharCardByIdx = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charCardInfoByIdx.CardIdx);
		string model = resCharCardByIdx.Model;
		string assetBundleName = Utility.CombinePath("character", model);
		GameObject gameObject = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, model, null, true);
		Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		enemy = gameObject.AddComponent<TutorialPlayer>();
		CapsuleCollider capsuleCollider = gameObject.AddComponent<CapsuleCollider>();
		capsuleCollider.isTrigger = true;
		enemy.ColorIndex = 1;
		TutorialBlock tutorialBlock = MonoSingleton<TutorialBlockManager>.Instance.GetStartBlock();
		enemy.WarpBlock(tutorialBlock);
		enemy.SetUnderBoard(MonoSingleton<TutorialResource>.Instance.PlayerBoard2);
		yield return null;
	}

	/// <summary>
	/// Builds the hero piece from the hero tables, resolving the model through charResIdx rather
	/// than a card's CardIdx. It shares the player's color index 0, gets no board, and starts
	/// hidden until Action_Step11 swaps it in.
	/// </summary>
	private IEnumerator CreateSummons(int charId)
	{
		TutorialBlock tutorialBlock = MonoSingleton<TutorialBlockManager>.Instance.GetStartBlock();
		CCharHeroInfo charHeroInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charId, true);
		CResCharHeroInfo resCharHeroByIdx = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfoByIdx.charResIdx);
		string model = resCharHeroByIdx.Model;
		GameObject gameObject = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("character", model), model, null, true);
		Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		summons = gameObject.AddComponent<TutorialPlayer>();
		CapsuleCollider capsuleCollider = gameObject.AddComponent<CapsuleCollider>();
		capsuleCollider.isTrigger = true;
		summons.ColorIndex = 0;
		summons.WarpBlock(tutorialBlock);
		summons.gameObject.SetActive(false);
		yield return null;
	}

	/// <summary>
	/// Plays the turn-order roll. It shows the first-select banner for 1.5 seconds, rolls both dice
	/// and waits for their animations. It then fills both player bars and the result screen's
	/// names, and calls callback after 2 more seconds.
	/// </summary>
	private IEnumerator DiceChoice(UnityAction callback)
	{
		MonoSingleton<TutorialResource>.Instance.TurnGauge.SetPhase(1, 5);
		yield return new WaitForSeconds(0.5f);
		MonoSingleton<TutorialResource>.Instance.FirstSelect.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		MonoSingleton<TutorialResource>.Instance.FirstSelect.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		// Integer Random.Range excludes its upper bound, so the player rolls 4 to 6 and the enemy
		// 2 to 3. The player always wins the order, which matches the SetOrder calls below.
		playerDice.Choice(UnityEngine.Random.Range(3, 6) + 1, new Vector3(0.5f, 0f, -5f));
		enemyDice.Choice(UnityEngine.Random.Range(1, 3) + 1, new Vector3(5f, 0f, -0.5f));
		MonoSingleton<SoundManager>.Instance.PlaySound("DICE_WHITE", SoundInfoData.SoundType.FX);
		while (playerDice.IsAnimationPlaying() || enemyDice.IsAnimationPlaying())
		{
			yield return null;
		}
		myPlayerBar.gameObject.SetActive(true);
		enemyPlayerBar.gameObject.SetActive(true);
		MonoSingleton<SoundManager>.Instance.PlaySound("IN_PROFILE_APPEAR", SoundInfoData.SoundType.FX);
		// Uses the same fallback character as Start when there is no deck.
		if (SingletonGO<UserAccount>.Instance.UserInfo != null && SingletonGO<UserAccount>.Instance.UserInfo.CurDeck != null)
		{
			myPlayerBar.SetCharacter(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
			myPlayerBar.Level = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level;
		}
		else
		{
			myPlayerBar.SetCharacter(10104);
		}
		myPlayerBar.Name = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
		myPlayerBar.SetMoney(2000L);
		enemyPlayerBar.SetCharacter(10404);
		enemyPlayerBar.Level = 10;
		enemyPlayerBar.Name = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, "NPC");
		enemyPlayerBar.SetMoney(2000L);
		myPlayerBar.SetOrder(true);
		enemyPlayerBar.SetOrder(false);
		// The result screen shown after the last step takes its names from these bars.
		MonoSingleton<TutorialResource>.Instance.ResultCharacter.SetName1(myPlayerBar.Name);
		MonoSingleton<TutorialResource>.Instance.ResultCharacter.SetName2(enemyPlayerBar.Name);
		yield return new WaitForSeconds(2f);
		playerDice.Recycle();
		enemyDice.Recycle();
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Places the shared money balloon above the active piece and hides it after 2 seconds. The
	/// point 8 units above the piece goes to screen space through Camera.main and back to world
	/// space through the UI camera. Storing it in a Vector2 drops the depth, so the UI camera
	/// converts it at depth zero.
	/// </summary>
	private void ShowBalloon(long money, int stringId)
	{
		MonoSingleton<TutorialResource>.Instance.MoneyBalloon.gameObject.SetActive(true);
		Vector2 vector = Camera.main.WorldToScreenPoint(activePlayer.transform.position + Vector3.up * 8f);
		Vector3 position = uiCamera.ScreenToWorldPoint(vector);
		MonoSingleton<TutorialResource>.Instance.MoneyBalloon.transform.position = position;
		MonoSingleton<TutorialResource>.Instance.MoneyBalloon.Set(money, stringId, null);
		StartCoroutine(Deactive(MonoSingleton<TutorialResource>.Instance.MoneyBalloon.gameObject, 2f));
	}

	/// <summary>
	/// Pressing the dice button clears any dice still on the board before the next roll.
	/// </summary>
	private void OnDicePress()
	{
		HideDice();
	}

	private void HideDice()
	{
		playerDice.Recycle();
		enemyDice.Recycle();
		dangerDice.Recycle();
		destinyDice.Recycle();
	}

	/// <summary>
	/// Forces the two faces of activeDice and starts PostProcess with the total already stored in
	/// diceButton.Value, so callers must set Value first. Equal faces count as one double: for
	/// example, 3 and 3 give a value of 6 and a doubleCount of 1.
	/// </summary>
	private void CustomDiceValue(int valueA, int valueB)
	{
		activeDice.Action(0, valueA);
		activeDice.Action(1, valueB);
		StartCoroutine(PostProcess(diceButton.Value, (valueA == valueB) ? 1 : 0));
	}

	/// <summary>
	/// Moves the roll to dangerDice, starting from where the current dice started. It splits the
	/// button's value into two faces and shows the result through DangerProcess, which has no delay
	/// and never fires OnDiceActionFinished. When finished, it clears the dice, disables the block
	/// collider if there is one, lets the button roll again and sets firstDanger.
	/// </summary>
	private void DangerDice()
	{
		dangerDice.SetStartPosition(activeDice.GetStartPosition());
		activeDice = dangerDice;
		List<int> diceValues = diceButton.SplitValue();
		activeDice.Action(0, diceValues[0]);
		activeDice.Action(1, diceValues[1]);
		StartCoroutine(DangerProcess(diceButton.Value, diceValues[0] == diceValues[1] ? 1 : 0, delegate
		{
			HideDice();
			if (activeTutorial.BlockCollider != null)
			{
				activeTutorial.BlockCollider.enabled = false;
			}
			diceButton.Retry();
			firstDanger = true;
		}));
	}

	/// <summary>
	/// Scripts each roll. The case for the current actionIndex sets the total in diceButton.Value,
	/// picks the dice and forces both faces; value is read only at index 10, step 11. Indexes 8 and
	/// 10 also branch on the content's Step because they roll more than once, and an unlisted step
	/// there does nothing. Index 9 starts no roll, and indexes without a case, such as 1, fall to
	/// default. The button is disabled first, so another release cannot start a roll until
	/// something re-enables it.
	/// </summary>
	private void OnDiceRelease(int value)
	{
		Debug.LogWarning("ActionIndex ==>" + actionIndex);
		diceButton.Enabled = false;
		switch (actionIndex)
		{
		// First step: 3 and 3, a double totalling 6, which Action_Step1's step 10 moves the player
		// by.
		case 0:
			diceButton.Value = 6;
			activeDice = playerDice;
			CustomDiceValue(3, 3);
			break;
		case 2:
			diceButton.Value = 11;
			activeDice = playerDice;
			CustomDiceValue(6, 5);
			break;
		// Action_Step4 triggers this itself, without a press; its argument is not read here.
		case 3:
			diceButton.Value = 4;
			activeDice = enemyDice;
			CustomDiceValue(3, 1);
			break;
		case 4:
			diceButton.Value = 7;
			activeDice = playerDice;
			CustomDiceValue(4, 3);
			break;
		case 5:
			diceButton.Value = 4;
			activeDice = enemyDice;
			CustomDiceValue(1, 3);
			break;
		case 6:
			diceButton.Value = 7;
			activeDice = playerDice;
			CustomDiceValue(3, 4);
			break;
		case 7:
			diceButton.Value = 6;
			activeDice = enemyDice;
			CustomDiceValue(2, 4);
			break;
		case 8:
			switch (activeTutorial.Step)
			{
			case 0:
				diceButton.Value = 6;
				activeDice = playerDice;
				CustomDiceValue(3, 3);
				break;
			case 3:
				diceButton.Value = 10;
				activeDice = playerDice;
				CustomDiceValue(5, 5);
				break;
			case 6:
				diceButton.Value = 4;
				activeDice = playerDice;
				CustomDiceValue(3, 1);
				break;
			}
			break;
		case 10:
			switch (activeTutorial.Step)
			{
			case 2:
				diceButton.Value = 10;
				activeDice = playerDice;
				CustomDiceValue(5, 5);
				break;
			case 11:
				// Accepts the roll when the release reported 7 or the player already missed once.
				// Otherwise it shows one hint and re-arms the button as a critical roll with a 1
				// second gauge. For example, releasing on 5 sets diceFail, and the next release
				// gives 4 and 3 whatever it reports.
				if (value == 7 || diceFail)
				{
					diceButton.Value = 7;
					activeDice = destinyDice;
					CustomDiceValue(4, 3);
				}
				else
				{
					diceFail = true;
					List<string> scripts = new List<string>();
					scripts.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_43"));
					dialog.SetScript(scripts, delegate
					{
						diceButton.GaugeDuration = 1f;
						SetDiceVisible(true, true);
					});
				}
				break;
			}
			break;
		case 11:
			diceButton.Value = 6;
			// The dice used here depends on the app-wide danger-dice setting; the faces are 2 and
			// 4 either way.
			activeDice = (SingletonGO<AppMGR>.Instance.UseDiceDangerSystem ? dangerDice : enemyDice);
			CustomDiceValue(2, 4);
			break;
		// A release at this index starts no roll, and the button stays disabled.
		case 9:
			break;
		// Unscripted roll: the two values from SplitValue become the faces, and a double is
		// counted when they match.
		default:
		{
			activeDice = ((!SingletonGO<AppMGR>.Instance.UseDiceDangerSystem) ? playerDice : dangerDice);
			List<int> diceValues = diceButton.SplitValue();
			activeDice.Action(0, diceValues[0]);
			activeDice.Action(1, diceValues[1]);
			StartCoroutine(PostProcess(diceButton.Value, diceValues[0] == diceValues[1] ? 1 : 0));
			break;
		}
		}
	}

	/// <summary>
	/// Waits for the dice to stop, shows and voices the total, then turns the dice to the front and
	/// calls callback when that finishes.
	/// </summary>
	private IEnumerator DangerProcess(int value, int doubleCount, UnityAction callback)
	{
		while (activeDice.IsAnimationPlaying())
		{
			yield return null;
		}
		ShowDiceNumber(value, doubleCount);
		StartCoroutine(PlaySoundDiceNumber(value, doubleCount));
		// The third argument is true only for a double.
		activeDice.FrontView(new Vector3(0f, 45f, -35f), 0.25f, (doubleCount > 0) ? true : false, delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
	}

	/// <summary>
	/// Result path for scripted and default rolls. After 1.5 seconds it hides the dice button, then
	/// waits until activeDice stops animating. It then shows and voices the number and turns the
	/// dice to face the camera; when that ends it hides the step counter and calls
	/// OnDiceActionFinished. The initial delay is why callers can assign that handler just after
	/// rolling.
	/// </summary>
	private IEnumerator PostProcess(int value, int doubleCount)
	{
		yield return new WaitForSeconds(1.5f);
		SetDiceVisible(false, false);
		while (activeDice.IsAnimationPlaying())
		{
			yield return null;
		}
		ShowDiceNumber(value, doubleCount);
		StartCoroutine(PlaySoundDiceNumber(value, doubleCount));
		activeDice.FrontView(new Vector3(0f, 45f, -35f), 0.25f, (doubleCount > 0) ? true : false, delegate
		{
			MonoSingleton<TutorialResource>.Instance.HideStepCounter();
			if (OnDiceActionFinished != null)
			{
				OnDiceActionFinished();
			}
		});
	}

	/// <summary>
	/// Instantiates the number popup under the normal UI root. It writes value into the first child
	/// label named Text and shows the child sprite named double only for a double. The popup goes
	/// back to TutorialResource after 2 seconds. A child whose name does not match is left
	/// unchanged.
	/// </summary>
	private void ShowDiceNumber(int value, int doubleCount)
	{
		string assetName = "ui_dice_num";
		GameObject gameObject = MonoSingleton<TutorialResource>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Game, assetName, uiRootNormal, false);
		UILabel[] componentsInChildren = gameObject.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name.Equals("Text"))
			{
				componentsInChildren[i].text = value.ToString();
				break;
			}
		}
		UISprite[] componentsInChildren2 = gameObject.GetComponentsInChildren<UISprite>(true);
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			if (componentsInChildren2[j].name.Equals("double"))
			{
				if (doubleCount > 0)
				{
					componentsInChildren2[j].spriteName = "DiceNumber_Double";
					componentsInChildren2[j].gameObject.SetActive(true);
				}
				else
				{
					componentsInChildren2[j].gameObject.SetActive(false);
				}
				break;
			}
		}
		gameObject.SetActive(true);
		StartCoroutine(Recycle(gameObject, 2f));
	}

	/// <summary>
	/// Voices a double first: counts 1 to 3 each have a clip, and any larger count plays none but
	/// still waits. After a 1 second pause it voices the total, if SoundManager returns a clip name
	/// for it. For example, a doubleCount of 1 with a value of 10 plays Double, then a second later
	/// the clip for 10.
	/// </summary>
	private IEnumerator PlaySoundDiceNumber(int value, int doubleCount)
	{
		if (doubleCount > 0)
		{
			switch (doubleCount)
			{
			case 1:
				MonoSingleton<SoundManager>.Instance.PlaySound("Double", SoundInfoData.SoundType.VOICE);
				break;
			case 2:
				MonoSingleton<SoundManager>.Instance.PlaySound("Double_2", SoundInfoData.SoundType.VOICE);
				break;
			case 3:
				MonoSingleton<SoundManager>.Instance.PlaySound("Double_3", SoundInfoData.SoundType.VOICE);
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		string diceNumberSound = MonoSingleton<SoundManager>.Instance.GetDiceNumberSound(value);
		if (!string.IsNullOrEmpty(diceNumberSound))
		{
			MonoSingleton<SoundManager>.Instance.PlaySound(diceNumberSound, SoundInfoData.SoundType.VOICE);
		}
	}

	/// <summary>
	/// Hands instance back to TutorialResource after time seconds instead of destroying it.
	/// </summary>
	private IEnumerator Recycle(GameObject instance, float time)
	{
		yield return new WaitForSeconds(time);
		MonoSingleton<TutorialResource>.Instance.Recycle(instance);
	}

	/// <summary>
	/// Runs callback once after time seconds. The steps chain these calls to stage their effects.
	/// </summary>
	private IEnumerator Delayed(float time, UnityAction callback)
	{
		yield return new WaitForSeconds(time);
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Shows and starts the active step's content. DOAction calls it right after starting the step
	/// coroutine.
	/// </summary>
	private void Execute()
	{
		activeTutorial.gameObject.SetActive(true);
		activeTutorial.Execute();
	}

	/// <summary>
	/// Resets the dice button and shows or hides it. When showing, it picks the normal or critical
	/// style and, for the listed indexes, the dice whose icon the button shows. Other indexes (1, 7
	/// and 10) keep the current activeDice, so callers there set it first. The choice here only
	/// sets the icon; a scripted release in OnDiceRelease picks the rolled dice itself.
	/// </summary>
	private void SetDiceVisible(bool visible, bool critical = false)
	{
		if (visible)
		{
			if (critical)
			{
				diceButton.SelectCriticalButton();
			}
			else
			{
				diceButton.SelectNormalButton();
			}
			switch (actionIndex)
			{
			case 0:
				activeDice = playerDice;
				break;
			case 2:
				activeDice = playerDice;
				break;
			case 3:
				activeDice = enemyDice;
				break;
			case 4:
				activeDice = playerDice;
				break;
			case 5:
				activeDice = playerDice;
				break;
			case 6:
				activeDice = playerDice;
				break;
			case 8:
				activeDice = playerDice;
				break;
			case 9:
				activeDice = playerDice;
				break;
			case 11:
				activeDice = ((!SingletonGO<AppMGR>.Instance.UseDiceDangerSystem) ? playerDice : dangerDice);
				break;
			}
			diceButton.SetIcon(activeDice.GetIconAssetName());
		}
		diceButton.Reset();
		diceButton.gameObject.SetActive(visible);
		diceButton.Enabled = visible;
	}

	/// <summary>
	/// Sets up the end screen. It hides the bars and both boards and moves the pieces to x -5 and x
	/// 5, angled inward, with the player happy and the enemy sad. Both go to the Water layer, and
	/// the result view is shown; it calls callback through OnEndResult.
	/// </summary>
	private void ShowResultCharacter(UnityAction callback)
	{
		myPlayerBar.gameObject.SetActive(false);
		enemyPlayerBar.gameObject.SetActive(false);
		MonoSingleton<TutorialResource>.Instance.ResultCharacter.OnEndResult = callback;
		player.gameObject.SetLayer(LayerMask.NameToLayer("Water"), true);
		player.transform.position = new Vector3(-5f, 0f, 0f);
		player.transform.rotation = Quaternion.Euler(0f, 135f, 0f);
		MonoSingleton<TutorialResource>.Instance.PlayerBoard1.SetActive(false);
		enemy.gameObject.SetLayer(LayerMask.NameToLayer("Water"), true);
		enemy.transform.position = new Vector3(5f, 0f, 0f);
		enemy.transform.rotation = Quaternion.Euler(0f, -135f, 0f);
		MonoSingleton<TutorialResource>.Instance.PlayerBoard2.SetActive(false);
		player.Happy();
		enemy.Sad();
		MonoSingleton<SoundManager>.Instance.PlaySound("IN_EFFECT_SOUND_WIN", SoundInfoData.SoundType.FX);
		MonoSingleton<TutorialResource>.Instance.ResultCharacter.gameObject.SetActive(true);
	}

	/// <summary>
	/// Deactivates target after time seconds, then calls callback.
	/// </summary>
	private IEnumerator Deactive(GameObject target, float time, UnityAction callback = null)
	{
		yield return new WaitForSeconds(time);
		target.SetActive(false);
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Ends the current step. After an optional delay it advances actionIndex, starts the next step
	/// through DOAction, then runs callback. With time 0 nothing is awaited, so the next step
	/// starts inside the caller's StartCoroutine call. Past the last step DOAction does nothing, so
	/// only the index changes.
	/// </summary>
	private IEnumerator WaitNextAction(float time, UnityAction callback)
	{
		if (time > 0f)
		{
			yield return new WaitForSeconds(time);
		}
		actionIndex++;
		DOAction();
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Advances the active content after time seconds, then runs callback. It reads activeTutorial
	/// when the wait ends.
	/// </summary>
	private IEnumerator WaitNextStep(float time, UnityAction callback)
	{
		yield return new WaitForSeconds(time);
		activeTutorial.NextContent();
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Intro and first roll, at index 0. Content steps 0 to 4 only advance text. Step 5 plays the
	/// camera move, then fades the title and runs the order roll before continuing. Step 6 shows
	/// the dice button and step counter. Step 10 moves the player 6 blocks and starts the next
	/// action 1 second after arrival.
	/// </summary>
	private IEnumerator Action_Step1()
	{
		activePlayer = player;
		diceButton.GaugeDuration = 1f;
		// The yield lets DOAction call Execute before the handlers below are attached.
		yield return null;
		activeTutorial.OnStepFinished = delegate(int step)
		{
			Debug.Log("TutorialStaget::Action_Step1() : Step = " + step);
			switch (step)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
				activeTutorial.NextContent();
				break;
			case 5:
				activeTutorial.Current.Visible = false;
				// The continuation is registered before DOPlay, so it runs when the camera move
				// ends.
				cameraMoveTween.tween.OnComplete(delegate
				{
					FadeOut(titlePanel, 0.5f);
					StartCoroutine(DiceChoice(delegate
					{
						activeTutorial.NextContent();
					}));
				});
				cameraMoveTween.DOPlay();
				break;
			case 6:
				SetDiceVisible(true);
				MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
				activeTutorial.NextContent();
				break;
			// The roll at this step is a demonstration. In the China flow, the release plays the
			// scripted 3 and 3 roll; when it finishes, the content advances and the normal release
			// handler is put back. Otherwise the release only advances to step 8, and the real
			// roll happens at step 9.
			case 7:
				activeTutorial.BlockCollider.enabled = false;
				activeTutorial.Current.Visible = false;
				if (SingletonGO<AppMGR>.Instance.UseInGameTutorialToChina)
				{
					OnDiceActionFinished = delegate
					{
						StartCoroutine(WaitNextStep(1f, null));
						diceButton.OnDiceRelease = OnDiceRelease;
					};
					diceButton.OnDiceRelease = delegate
					{
						OnDiceRelease(6);
					};
				}
				else
				{
					diceButton.OnDiceRelease = delegate
					{
						activeTutorial.NextContent();
					};
				}
				break;
			case 8:
				activeTutorial.BlockCollider.enabled = true;
				activeTutorial.Current.Visible = true;
				activeTutorial.NextContent();
				break;
			// Rolls without another press through OnDiceRelease(6), which gives 3 and 3. The
			// handler set just after it still fires in time because PostProcess waits first, and
			// it restores the release handler that step 7 replaced.
			case 9:
				activeTutorial.BlockCollider.enabled = false;
				activeTutorial.Current.Visible = false;
				OnDiceRelease(6);
				OnDiceActionFinished = delegate
				{
					StartCoroutine(WaitNextStep(1f, null));
					diceButton.OnDiceRelease = OnDiceRelease;
				};
				break;
			case 10:
			{
				activeTutorial.BlockCollider.enabled = false;
				activeTutorial.Current.Visible = false;
				// diceButton.Value still holds 6 from the scripted roll, so the player moves 6
				// blocks.
				WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
				wayPoint.OnComplete = delegate
				{
					StartCoroutine(WaitNextAction(1f, null));
				};
				activePlayer.Move(wayPoint);
				break;
			}
			}
		};
	}

	/// <summary>
	/// Index 1, with no scripted roll. Step 1 clears leftover dice. Step 2 charges 10 and raises
	/// the red sign; 2 seconds later it advances and re-enables the button without SetDiceVisible,
	/// so the icon is unchanged. A release here takes OnDiceRelease's default case. OnFinished
	/// moves on with no delay.
	/// </summary>
	private IEnumerator Action_Step2()
	{
		activePlayer = player;
		yield return null;
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 0:
				activeTutorial.NextContent();
				break;
			case 1:
				HideDice();
				activeTutorial.NextContent();
				break;
			case 2:
			{
				activePlayer.Happy();
				activeTutorial.Current.Visible = false;
				int stringId = ComUtils.ConvertPayTypeToStrId(304, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -10L, stringId, activePlayer.transform, uiCamera);
				// The balloon and the bar take -10, while SetToll takes the positive amount at the
				// money target.
				myPlayerBar.UpdateMoney(-10L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 10L);
				MonoSingleton<TutorialResource>.Instance.SignRed.SetActive(true);
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_SIGN_APPEAR", SoundInfoData.SoundType.FX);
				StartCoroutine(WaitNextStep(2f, delegate
				{
					MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
					diceButton.Reset();
					diceButton.gameObject.SetActive(true);
					diceButton.Enabled = true;
				}));
				break;
			}
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
	}

	/// <summary>
	/// Index 2: the player rolls 6 and 5 for 11. SetDiceVisible runs before the first yield, so the
	/// button is ready when the content starts. Step 0 hides the content until the roll ends.
	/// OnDiceActionFinished then moves the player 11 blocks and advances; when step 1 finishes, 10
	/// is charged and the second red sign appears.
	/// </summary>
	private IEnumerator Action_Step3()
	{
		activePlayer = player;
		SetDiceVisible(true);
		yield return null;
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 0:
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				break;
			case 1:
			{
				activePlayer.Happy();
				int stringId2 = ComUtils.ConvertPayTypeToStrId(304, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -10L, stringId2, activePlayer.transform, uiCamera);
				myPlayerBar.UpdateMoney(-10L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 10L);
				MonoSingleton<TutorialResource>.Instance.SignRed2.SetActive(true);
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_SIGN_APPEAR", SoundInfoData.SoundType.FX);
				activeTutorial.NextContent();
				break;
			}
			case 2:
				activeTutorial.NextContent();
				break;
			case 3:
				activeTutorial.NextContent();
				break;
			case 4:
				activeTutorial.NextContent();
				break;
			}
		};
		OnDiceActionFinished = delegate
		{
			activeTutorial.BlockCollider.enabled = true;
			WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
			wayPoint.OnComplete = delegate
			{
				HideDice();
				activeTutorial.NextContent();
			};
			activePlayer.Move(wayPoint);
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
	}

	/// <summary>
	/// Index 3, an enemy turn with no input. It hides the button, waits 1 second, then rolls 3 and
	/// 1 through OnDiceRelease. After the 4-block move the enemy pays 94, the yellow tour marker
	/// appears, block 4 gets a tag buff for the enemy, and the content advances 2 seconds later.
	/// </summary>
	private IEnumerator Action_Step4()
	{
		myPlayerBar.SetOrder(false);
		enemyPlayerBar.SetOrder(true);
		activePlayer = enemy;
		SetDiceVisible(false);
		yield return new WaitForSeconds(1f);
		OnDiceRelease(4);
		OnDiceActionFinished = delegate
		{
			activeTutorial.BlockCollider.enabled = true;
			WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
			wayPoint.OnComplete = delegate
			{
				HideDice();
				activePlayer.Happy();
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_ARRIVE_TOURSITE", SoundInfoData.SoundType.FX);
				int stringId = ComUtils.ConvertPayTypeToStrId(304, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -94L, stringId, activePlayer.transform, uiCamera);
				enemyPlayerBar.UpdateMoney(-94L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 94L);
				MonoSingleton<TutorialResource>.Instance.TourYellow.SetActive(true);
				MonoSingleton<TutorialBlockManager>.Instance[4].SetTagBuffRateToTourBlock(1, enemy);
				StartCoroutine(WaitNextStep(2f, delegate
				{
				}));
			};
			activePlayer.Move(wayPoint);
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 1:
				activeTutorial.NextContent();
				break;
			case 2:
				activeTutorial.NextContent();
				break;
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
	}

	/// <summary>
	/// Index 4, the player's next turn. After one frame it disables the block collider, advances
	/// the turn gauge, and shows the button and step counter. The roll is 4 and 3. After moving 7
	/// blocks, the player is warped onto the waypoint's last block, the space-ship event shows for
	/// 3 seconds, and the content advances after 1 second.
	/// </summary>
	private IEnumerator Action_Step5()
	{
		yield return null;
		activeTutorial.BlockCollider.enabled = false;
		MonoSingleton<TutorialResource>.Instance.TurnGauge.NextTurn();
		myPlayerBar.SetOrder(true);
		enemyPlayerBar.SetOrder(false);
		activePlayer = player;
		SetDiceVisible(true);
		MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
		activeTutorial.OnStepFinished = delegate(int step)
		{
			Debug.LogWarning("Step ==> " + activeTutorial.Step);
			switch (step)
			{
			case 0:
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				break;
			case 1:
				activeTutorial.BlockCollider.enabled = true;
				activeTutorial.NextContent();
				break;
			}
		};
		OnDiceActionFinished = delegate
		{
			Debug.LogWarning("Step ==> " + activeTutorial.Step);
			WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
			wayPoint.OnComplete = delegate
			{
				HideDice();
				MonoSingleton<SoundManager>.Instance.PlaySound("Space_Arrive", SoundInfoData.SoundType.VOICE);
				activePlayer.WarpBlock(wayPoint.LastBlock);
				MonoSingleton<TutorialResource>.Instance.SpaceShipEvent.SetActive(true);
				StartCoroutine(Delayed(3f, delegate
				{
					MonoSingleton<TutorialResource>.Instance.SpaceShipEvent.SetActive(false);
				}));
				StartCoroutine(WaitNextStep(1f, null));
			};
			activePlayer.Move(wayPoint);
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
	}

	/// <summary>
	/// Index 5: the enemy rolls 1 and 3 automatically and moves 4 blocks, and the content advances
	/// 2 seconds after arrival. SetDiceVisible(false) skips its dice selection, so OnDiceRelease
	/// alone picks enemyDice.
	/// </summary>
	private IEnumerator Action_Step6()
	{
		myPlayerBar.SetOrder(false);
		enemyPlayerBar.SetOrder(true);
		activePlayer = enemy;
		SetDiceVisible(false);
		yield return new WaitForSeconds(1f);
		OnDiceRelease(4);
		OnDiceActionFinished = delegate
		{
			activeTutorial.BlockCollider.enabled = true;
			WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
			wayPoint.OnComplete = delegate
			{
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_ARRIVE_ISLAND", SoundInfoData.SoundType.FX);
				HideDice();
				StartCoroutine(WaitNextStep(2f, null));
			};
			activePlayer.Move(wayPoint);
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 1:
				activeTutorial.NextContent();
				break;
			case 2:
				activeTutorial.NextContent();
				break;
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
	}

	/// <summary>
	/// Index 6, a player turn with no roll. The content starts hidden while the
	/// industrial-revolution display plays, and advances after 2 seconds. At step 5 the player pays
	/// 100, is hidden and is carried 8 blocks by the shuttle. On arrival, the train event raises
	/// tolls on blocks 6 and 17 and shows the salary; 2 seconds later the content advances and
	/// reappears.
	/// </summary>
	private IEnumerator Action_Step7()
	{
		myPlayerBar.SetOrder(true);
		enemyPlayerBar.SetOrder(false);
		activePlayer = player;
		SetDiceVisible(false);
		yield return null;
		activeTutorial.Current.Visible = false;
		activeTutorial.BlockCollider.enabled = false;
		MonoSingleton<TutorialResource>.Instance.ShowIndustrialRevolution();
		StartCoroutine(WaitNextStep(2f, null));
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 0:
				activeTutorial.Current.Visible = true;
				activeTutorial.BlockCollider.enabled = true;
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				activeTutorial.NextContent();
				break;
			case 5:
			{
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				MonoSingleton<TutorialResource>.Instance.SpaceShipLauncher.PlayEvent();
				MonoSingleton<TutorialResource>.Instance.SpaceShuttle.SetBlock(activePlayer.AboveBlock);
				MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.SetActive(true);
				int stringId = ComUtils.ConvertPayTypeToStrId(309, false);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -100L, stringId, MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.transform, uiCamera);
				myPlayerBar.UpdateMoney(-100L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 100L);
				activePlayer.gameObject.SetActive(false);
				WayPoint spaceShuttleMoveWayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, 8, false);
				spaceShuttleMoveWayPoint.OnComplete = delegate
				{
					activePlayer.WarpBlock(spaceShuttleMoveWayPoint.LastBlock);
					MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.SetActive(false);
					activePlayer.gameObject.SetActive(true);
					activeTutorial.Current.Visible = false;
					MonoSingleton<TutorialResource>.Instance.ActionIndustrialRevolution();
					MonoSingleton<TutorialResource>.Instance.Train.ActionEvent(delegate
					{
						MonoSingleton<TutorialResource>.Instance.CreateTollUp(MonoSingleton<TutorialBlockManager>.Instance[6].TollRateUp());
						MonoSingleton<TutorialResource>.Instance.CreateTollUp(MonoSingleton<TutorialBlockManager>.Instance[17].TollRateUp());
						MonoSingleton<TutorialResource>.Instance.ShowSalary(0f);
						StartCoroutine(WaitNextStep(2f, delegate
						{
							activeTutorial.Current.Visible = true;
							activeTutorial.BlockCollider.enabled = true;
						}));
					});
				};
				MonoSingleton<TutorialResource>.Instance.SpaceShuttle.Move(spaceShuttleMoveWayPoint);
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_SPACE_SHUTTLE", SoundInfoData.SoundType.FX);
				break;
			}
			case 6:
			case 7:
				activeTutorial.NextContent();
				break;
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
	}

	/// <summary>
	/// Index 7, an enemy turn driven from OnStepStart. At step 0 it rolls 2 and 4, moves 6 blocks
	/// and advances 1 second after arrival. When step 1 finishes, the enemy is hidden. A second
	/// later the vehicle placed in Start moves 10 blocks, the enemy is warped to its last block,
	/// and the vehicle block gives way to the concorde block after 0.25 seconds; the content
	/// advances after 2 seconds. The coroutine stays alive until the content reports IsFinished.
	/// </summary>
	private IEnumerator Action_Step8()
	{
		myPlayerBar.SetOrder(false);
		enemyPlayerBar.SetOrder(true);
		activePlayer = enemy;
		SetDiceVisible(false);
		activeTutorial.OnStepStart = delegate(int step)
		{
			Debug.LogWarning("Step Start ==> " + step);
			if (step == 0)
			{
				// Case 7 of OnDiceRelease does not read the 6; its faces are fixed at 2 and 4.
				OnDiceRelease(6);
				OnDiceActionFinished = delegate
				{
					WayPoint wayPoint2 = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
					wayPoint2.OnComplete = delegate
					{
						HideDice();
						StartCoroutine(WaitNextStep(1f, null));
					};
					activePlayer.Move(wayPoint2);
				};
			}
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			if (step == 1)
			{
				activeTutorial.BlockCollider.enabled = false;
				activeTutorial.Current.Visible = false;
				activePlayer.gameObject.SetActive(false);
				StartCoroutine(Delayed(1f, delegate
				{
					WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(MonoSingleton<TutorialResource>.Instance.ColumbiaVehicle.AboveBlock, 10, false);
					wayPoint.OnComplete = delegate
					{
						MonoSingleton<SoundManager>.Instance.PlaySound("Space_Arrive", SoundInfoData.SoundType.VOICE);
						activePlayer.WarpBlock(wayPoint.LastBlock);
						activePlayer.gameObject.SetActive(true);
						MonoSingleton<TutorialResource>.Instance.ColumbiaVehicle.Hide();
						MonoSingleton<TutorialResource>.Instance.ColumbiaVehicleBlockObj.SetActive(false);
						MonoSingleton<TutorialResource>.Instance.blockChangeAniObj.SetActive(true);
						StartCoroutine(Delayed(0.25f, delegate
						{
							MonoSingleton<TutorialResource>.Instance.blockChangeAniObj.SetActive(false);
							MonoSingleton<TutorialResource>.Instance.ConcordBlockObj.SetActive(true);
							MonoSingleton<TutorialResource>.Instance.concordAni.PlayQueued("board_obj_concorde_idle");
						}));
						MonoSingleton<TutorialResource>.Instance.SpaceShipEvent.SetActive(true);
						StartCoroutine(Delayed(3f, delegate
						{
							MonoSingleton<TutorialResource>.Instance.SpaceShipEvent.SetActive(false);
						}));
						StartCoroutine(WaitNextStep(2f, null));
					};
					MonoSingleton<TutorialResource>.Instance.ColumbiaVehicle.Move(wayPoint);
					MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_BUS_NASA", SoundInfoData.SoundType.FX);
				}));
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
		while (!activeTutorial.IsFinished)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Index 8: the player takes three scripted rolls, at content steps 0, 3 and 6, of 3+3, 5+5 and
	/// 3+1. OnStepStart shows the button for each roll, and one OnDiceActionFinished moves the
	/// player by the roll and advances, choosing its case by the current step. Between rolls the
	/// player builds for 45, block 31 plays the Atlantis event, and block 20 gets a tour tag for
	/// the player.
	/// </summary>
	private IEnumerator Action_Step9()
	{
		MonoSingleton<TutorialResource>.Instance.TurnGauge.NextTurn();
		myPlayerBar.SetOrder(true);
		enemyPlayerBar.SetOrder(false);
		activePlayer = player;
		activeTutorial.OnStepStart = delegate(int step)
		{
			switch (step)
			{
			case 0:
				activeTutorial.BlockCollider.enabled = false;
				SetDiceVisible(true);
				MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
				break;
			// The Atlantis visuals show first; the button returns 3 seconds later for the 5 and 5
			// roll.
			case 3:
				atlantisText.SetActive(true);
				MonoSingleton<TutorialResource>.Instance.Atlantis.SetActive(true);
				NameLabel.gameObject.SetActive(false);
				StartCoroutine(Delayed(3f, delegate
				{
					SetDiceVisible(true);
					MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
				}));
				break;
			case 6:
				SetDiceVisible(true);
				MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
				break;
			}
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 0:
				activeTutorial.Current.Visible = true;
				activeTutorial.BlockCollider.enabled = true;
				break;
			case 1:
				activeTutorial.NextContent();
				break;
			case 2:
			{
				activeTutorial.Current.Visible = false;
				activePlayer.Happy();
				int stringId4 = ComUtils.ConvertPayTypeToStrId(305, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -45L, stringId4, activePlayer.transform, uiCamera);
				myPlayerBar.UpdateMoney(-45L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 45L);
				MonoSingleton<TutorialResource>.Instance.SignRed.SetActive(false);
				MonoSingleton<TutorialResource>.Instance.BuildingRed.SetActive(true);
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_BUILDING", SoundInfoData.SoundType.FX);
				StartCoroutine(WaitNextStep(2f, null));
				break;
			}
			case 4:
				activeTutorial.NextContent();
				break;
			case 5:
			{
				activeTutorial.Current.Visible = false;
				activePlayer.gameObject.SetActive(false);
				// The player stays hidden through the 3-second event and the 3 seconds before the
				// next content; WaitNextStep's callback shows it again.
				MonoSingleton<TutorialResource>.Instance.Atlantis.GetComponentInChildren<Animation>().Play("board_obj_atlantis_event");
				StartCoroutine(Delayed(3f, delegate
				{
					TutorialBlock tutorialBlock = MonoSingleton<TutorialBlockManager>.Instance[31];
					activeTutorial.Current.Visible = false;
					atlantisEffect.transform.position = tutorialBlock.transform.position;
					atlantisEffect.SetActive(true);
					StartCoroutine(Deactive(atlantisEffect, 3f));
					MonoSingleton<TutorialResource>.Instance.BuildingRed2.SetActive(true);
					MonoSingleton<SoundManager>.Instance.PlaySound("IN_BUILDING", SoundInfoData.SoundType.FX);
					StartCoroutine(WaitNextStep(3f, delegate
					{
						activePlayer.gameObject.SetActive(true);
					}));
				}));
				break;
			}
			case 7:
				activeTutorial.NextContent();
				break;
			case 8:
			{
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				activePlayer.Happy();
				int stringId3 = ComUtils.ConvertPayTypeToStrId(304, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -94L, stringId3, activePlayer.transform, uiCamera);
				enemyPlayerBar.UpdateMoney(-94L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 94L);
				MonoSingleton<TutorialResource>.Instance.TourRed.SetActive(true);
				MonoSingleton<TutorialBlockManager>.Instance[20].SetTagBuffRateToTourBlock(1, player);
				MonoSingleton<TutorialResource>.Instance.tourEffect.SetActive(true);
				MonoSingleton<TutorialResource>.Instance.CreateTollUp(MonoSingleton<TutorialBlockManager>.Instance[17].TollRateUp());
				StartCoroutine(WaitNextStep(2f, delegate
				{
				}));
				break;
			}
			}
		};
		OnDiceActionFinished = delegate
		{
			// Step tells which roll just finished. All three cases move by diceButton.Value and
			// advance; the step 6 case also plays the arrival sound.
			switch (activeTutorial.Step)
			{
			case 0:
			{
				WayPoint wayPoint3 = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
				wayPoint3.OnComplete = delegate
				{
					HideDice();
					activeTutorial.NextContent();
				};
				activePlayer.Move(wayPoint3);
				break;
			}
			case 3:
			{
				WayPoint wayPoint2 = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
				wayPoint2.OnComplete = delegate
				{
					HideDice();
					activeTutorial.NextContent();
				};
				activePlayer.Move(wayPoint2);
				break;
			}
			case 6:
			{
				WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
				wayPoint.OnComplete = delegate
				{
					HideDice();
					activeTutorial.NextContent();
					MonoSingleton<SoundManager>.Instance.PlaySound("IN_ARRIVE_TOURSITE", SoundInfoData.SoundType.FX);
				};
				activePlayer.Move(wayPoint);
				break;
			}
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
		while (!activeTutorial.IsFinished)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Index 9, an enemy turn with no roll. One second into step 0, the enemy rides the shuttle 7
	/// blocks. Nested callbacks then run the payments: 209 from enemy to player, a 2 second pause,
	/// the yellow building, then 284 from enemy to player. Each transfer runs SetPaymentStart and
	/// then SetPaymentEnd before the next stage begins. Step 2 charges 198 and adds a landmark.
	/// OnFinished waits 1 second before the next action.
	/// </summary>
	private IEnumerator Action_Step10()
	{
		myPlayerBar.SetOrder(false);
		enemyPlayerBar.SetOrder(true);
		activePlayer = enemy;
		SetDiceVisible(false);
		activeTutorial.OnStepStart = delegate(int step)
		{
			switch (step)
			{
			case 0:
				StartCoroutine(Delayed(1f, delegate
				{
					activeTutorial.Current.Visible = false;
					activeTutorial.BlockCollider.enabled = false;
					MonoSingleton<TutorialResource>.Instance.SpaceShipLauncher.PlayEvent();
					MonoSingleton<TutorialResource>.Instance.SpaceShuttle.SetBlock(activePlayer.AboveBlock);
					MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.SetActive(true);
					int stringId = ComUtils.ConvertPayTypeToStrId(309, false);
					MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -100L, stringId, MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.transform, uiCamera);
					myPlayerBar.UpdateMoney(-100L);
					MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 100L);
					activePlayer.gameObject.SetActive(false);
					WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, 7, false);
					wayPoint.OnComplete = delegate
					{
						activePlayer.WarpBlock(wayPoint.LastBlock);
						MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.SetActive(false);
						activePlayer.gameObject.SetActive(true);
						activeTutorial.Current.Visible = false;
						StartCoroutine(Delayed(2f, delegate
						{
							enemy.Sad();
							// stringId is the outer lambda's local, shared by every nested
							// closure, so each stage overwrites it just before use.
							stringId = ComUtils.ConvertPayTypeToStrId(303, true);
							MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -209L, stringId, enemy.transform, uiCamera);
							enemyPlayerBar.UpdateMoney(-209L);
							MonoSingleton<TutorialResource>.Instance.SetPaymentStart(MonoSingleton<TutorialResource>.Instance.MoenyTarget2.position, 209L, delegate
							{
								player.Happy();
								stringId = ComUtils.ConvertPayTypeToStrId(303, false);
								MonoSingleton<TutorialResource>.Instance.ShowBalloon(1, 209L, stringId, player.transform, uiCamera);
								myPlayerBar.UpdateMoney(209L);
								MonoSingleton<TutorialResource>.Instance.SetPaymentEnd(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, delegate
								{
									StartCoroutine(Delayed(2f, delegate
									{
										MonoSingleton<TutorialResource>.Instance.BuildingRed2.SetActive(false);
										MonoSingleton<TutorialResource>.Instance.BuildingYellow.SetActive(true);
										MonoSingleton<SoundManager>.Instance.PlaySound("IN_BUILDING", SoundInfoData.SoundType.FX);
										enemy.Happy();
										stringId = ComUtils.ConvertPayTypeToStrId(306, true);
										MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -284L, stringId, enemy.transform, uiCamera);
										enemyPlayerBar.UpdateMoney(-284L);
										MonoSingleton<TutorialResource>.Instance.SetPaymentStart(MonoSingleton<TutorialResource>.Instance.MoenyTarget2.position, 284L, delegate
										{
											player.Sad();
											stringId = ComUtils.ConvertPayTypeToStrId(306, false);
											MonoSingleton<TutorialResource>.Instance.ShowBalloon(1, 284L, stringId, player.transform, uiCamera);
											myPlayerBar.UpdateMoney(284L);
											MonoSingleton<TutorialResource>.Instance.SetPaymentEnd(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, delegate
											{
												StartCoroutine(WaitNextStep(2f, null));
											});
										});
									}));
								});
							});
						}));
					};
					MonoSingleton<TutorialResource>.Instance.SpaceShuttle.Move(wayPoint);
					MonoSingleton<SoundManager>.Instance.PlaySound("IN_MOVE_SPACE_SHUTTLE", SoundInfoData.SoundType.FX);
				}));
				break;
			case 2:
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				StartCoroutine(Delayed(1f, delegate
				{
					activePlayer.Happy();
					int stringId2 = ComUtils.ConvertPayTypeToStrId(305, true);
					MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -198L, stringId2, activePlayer.transform, uiCamera);
					myPlayerBar.UpdateMoney(-198L);
					MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 198L);
					activePlayer.AboveBlock.CreateLandMark(activePlayer.ColorIndex, false);
					activePlayer.AboveBlock.ShowLandMarkRate(1);
					MonoSingleton<SoundManager>.Instance.PlaySound("IN_SIGN_APPEAR", SoundInfoData.SoundType.FX);
					StartCoroutine(WaitNextStep(2f, null));
				}));
				break;
			}
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 1:
				activeTutorial.NextContent();
				break;
			case 3:
				activeTutorial.NextContent();
				break;
			}
		};
		OnDiceActionFinished = delegate
		{
			activeTutorial.BlockCollider.enabled = true;
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(1f, null));
		};
		while (!activeTutorial.IsFinished)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Index 10, the player's hero turn. Step 0 raises block 31's landmark rate and shows the hero
	/// effect, then advances. When step 1 finishes, the dice appear for a 5 and 5 roll, which moves
	/// the player at step 2. Step 3 builds for 199 and offers the hero button. At step 9 the
	/// summons replaces the player on its block and becomes activePlayer; after its spawn effect
	/// the critical destiny-dice button appears for the step 11 roll.
	/// </summary>
	private IEnumerator Action_Step11()
	{
		myPlayerBar.SetOrder(true);
		enemyPlayerBar.SetOrder(false);
		activePlayer = player;
		activeTutorial.OnStepStart = delegate(int step)
		{
			Debug.Log("TutorialStaget::Action_Step11() : Step = " + step);
			switch (step)
			{
			case 0:
				StartCoroutine(Delayed(1f, delegate
				{
					MonoSingleton<TutorialBlockManager>.Instance[31].ShowLandMarkRate(2);
					MonoSingleton<TutorialResource>.Instance.ShowHeroEffect(true);
					StartCoroutine(Delayed(1f, delegate
					{
						activeTutorial.BlockCollider.enabled = true;
						activeTutorial.NextContent();
					}));
				}));
				break;
			case 9:
				activeDice = destinyDice;
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				activePlayer.gameObject.SetActive(false);
				summons.WarpBlock(activePlayer.AboveBlock);
				activePlayer = summons;
				summons.gameObject.SetActive(true);
				myPlayerBar.ShowHeroSkillInfo(100605);
				MonoSingleton<SoundManager>.Instance.PlaySoundHeroUse(100605);
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_HERO_USE", SoundInfoData.SoundType.FX);
				MonoSingleton<TutorialResource>.Instance.ShowSpawnEffect(2f, delegate
				{
					// Set again when the spawn effect ends, because SetDiceVisible leaves
					// activeDice unchanged at this index.
					activeDice = destinyDice;
					diceButton.GaugeDuration = 1f;
					SetDiceVisible(true, true);
					diceButton.SetHeroCallButtonState(2);
					MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
					activeTutorial.NextContent();
				});
				break;
			// Step 10 hides the button while its content shows; step 10's finish shows it again,
			// and step 11 enables it.
			case 10:
				diceButton.gameObject.SetActive(false);
				break;
			case 11:
				diceButton.Enabled = true;
				break;
			}
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 1:
				activeTutorial.NextContent();
				activeTutorial.Current.Visible = false;
				activeTutorial.BlockCollider.enabled = false;
				activeDice = playerDice;
				SetDiceVisible(true);
				MonoSingleton<TutorialResource>.Instance.ShowStepCounter(uiCamera, activePlayer.AboveBlock);
				break;
			case 3:
			{
				activeTutorial.Current.Visible = false;
				activePlayer.Happy();
				int stringId3 = ComUtils.ConvertPayTypeToStrId(305, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -199L, stringId3, activePlayer.transform, uiCamera);
				myPlayerBar.UpdateMoney(-199L);
				MonoSingleton<TutorialResource>.Instance.SetToll(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, 199L);
				MonoSingleton<TutorialResource>.Instance.BuildingRed3.SetActive(true);
				MonoSingleton<TutorialResource>.Instance.GetHeroEffect.SetActive(true);
				MonoSingleton<SoundManager>.Instance.PlaySound("IN_BUILDING", SoundInfoData.SoundType.FX);
				StartCoroutine(Delayed(1f, delegate
				{
					MonoSingleton<TutorialResource>.Instance.ShowHeroEffect(false);
					SetDiceVisible(true);
					diceButton.ShowHeroCallButton(true);
					StartCoroutine(WaitNextStep(3f, delegate
					{
					}));
				}));
				break;
			}
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				activeTutorial.NextContent();
				break;
			case 10:
				diceButton.gameObject.SetActive(true);
				activeTutorial.NextContent();
				break;
			}
		};
		OnDiceActionFinished = delegate
		{
			activeTutorial.BlockCollider.enabled = true;
			int step = activeTutorial.Step;
			switch (step)
			{
			case 2:
			{
				WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
				wayPoint.OnComplete = delegate
				{
					HideDice();
					StartCoroutine(WaitNextStep(1f, delegate
					{
					}));
				};
				activePlayer.Move(wayPoint);
				break;
			}
			// After the summons moves 7 blocks and uses its skill, a landmark and a toll increase
			// on block 5 follow 3 seconds later. One second after that the content advances, and
			// the player piece takes the summons' final block and becomes activePlayer again.
			case 11:
			{
				WayPoint wayPoint2 = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
				wayPoint2.OnComplete = delegate
				{
					HideDice();
					activePlayer.Skill();
					StartCoroutine(Delayed(3f, delegate
					{
						activePlayer.AboveBlock.CreateLandMark(activePlayer.ColorIndex, true);
						MonoSingleton<SoundManager>.Instance.PlaySound("IN_SIGN_APPEAR", SoundInfoData.SoundType.FX);
						MonoSingleton<TutorialBlockManager>.Instance[5].TollRateUp();
						MonoSingleton<TutorialResource>.Instance.CreateTollUp(MonoSingleton<TutorialBlockManager>.Instance[5].TollRateUp());
						StartCoroutine(WaitNextStep(1f, delegate
						{
							// Switches the bar back from the hero to the player's character, with
							// the same 10104 fallback as Start.
							myPlayerBar.SetCharacter((SingletonGO<UserAccount>.Instance.UserInfo.CurDeck != null) ? SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx : 10104);
							myPlayerBar.HideHeroSkillInfo();
							activePlayer = player;
							summons.gameObject.SetActive(false);
							activePlayer.WarpBlock(wayPoint2.LastBlock);
							activePlayer.gameObject.SetActive(true);
						}));
					}));
				};
				activePlayer.Move(wayPoint2);
				break;
			}
			}
		};
		activeTutorial.OnFinished = delegate
		{
			Debug.LogWarning("OnFinished");
			StartCoroutine(WaitNextAction(0f, null));
		};
		while (!activeTutorial.IsFinished)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Index 11, the final enemy turn. After 1 second it rolls 2 and 4, moves 6 blocks, and pays
	/// 1319 to the player through the same start and end payment pair as index 9. OnFinished then
	/// moves actionIndex past the last step, so DOAction starts nothing. This coroutine then waits
	/// 1 second, shows the result, and leaves either through the data refresh or straight to the
	/// lobby.
	/// </summary>
	private IEnumerator Action_Step12()
	{
		myPlayerBar.SetOrder(false);
		enemyPlayerBar.SetOrder(true);
		diceButton.GaugeDuration = 1f;
		SetDiceVisible(false);
		yield return new WaitForSeconds(1f);
		// activePlayer is set after the wait here, while the other enemy steps set it before.
		activePlayer = enemy;
		OnDiceRelease(6);
		OnDiceActionFinished = delegate
		{
			activeTutorial.BlockCollider.enabled = true;
			WayPoint wayPoint = MonoSingleton<TutorialBlockManager>.Instance.CalculateWayPoint(activePlayer.AboveBlock, diceButton.Value, false);
			wayPoint.OnComplete = delegate
			{
				HideDice();
				activePlayer.WarpBlock(wayPoint.LastBlock);
				MonoSingleton<TutorialResource>.Instance.SpaceShuttle.gameObject.SetActive(false);
				activePlayer.gameObject.SetActive(true);
				activeTutorial.Current.Visible = false;
				enemy.Sad();
				int stringId = ComUtils.ConvertPayTypeToStrId(303, true);
				MonoSingleton<TutorialResource>.Instance.ShowBalloon(0, -1319L, stringId, enemy.transform, uiCamera);
				enemyPlayerBar.UpdateMoney(-1319L);
				MonoSingleton<TutorialResource>.Instance.SetPaymentStart(MonoSingleton<TutorialResource>.Instance.MoenyTarget2.position, 1319L, delegate
				{
					player.Happy();
					int stringId3 = ComUtils.ConvertPayTypeToStrId(303, false);
					MonoSingleton<TutorialResource>.Instance.ShowBalloon(1, 1319L, stringId3, player.transform, uiCamera);
					myPlayerBar.UpdateMoney(1319L);
					MonoSingleton<TutorialResource>.Instance.SetPaymentEnd(MonoSingleton<TutorialResource>.Instance.MoenyTarget1.position, delegate
					{
						StartCoroutine(WaitNextStep(2f, null));
					});
				});
			};
			activePlayer.Move(wayPoint);
		};
		activeTutorial.OnStepFinished = delegate(int step)
		{
			switch (step)
			{
			case 1:
				activeTutorial.NextContent();
				break;
			}
		};
		activeTutorial.OnFinished = delegate
		{
			StartCoroutine(WaitNextAction(0f, null));
		};
		// Keeps this coroutine running past the content's end so the result screen can follow.
		while (!activeTutorial.IsFinished)
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		ShowResultCharacter(delegate
		{
			MonoSingleton<TutorialResource>.Instance.ResultCharacter.gameObject.SetActive(false);
			player.gameObject.SetActive(false);
			enemy.gameObject.SetActive(false);
			// A zero flag sends the user-data requests before the lobby load; otherwise the lobby
			// loads directly. OnClickSkip makes the same choice.
			if (SingletonGO<UserAccount>.Instance.GetTutorial(5) == 0)
			{
				RequestUserInfo();
			}
			else
			{
				StartCoroutine(LoadSceneLobby());
			}
		});
	}

	/// <summary>
	/// Only opens the confirmation; nothing is skipped until OnClickSkip.
	/// </summary>
	public void OnClickSkipBtn()
	{
		skipPopup.SetActive(true);
	}

	public void OnClickCancel()
	{
		skipPopup.SetActive(false);
	}

	/// <summary>
	/// Leaves the tutorial from the skip popup, and acts only once because of IsAPIDone. The
	/// analytics skip is sent only while tutorial flag 4 is zero. Flag 5 then chooses between the
	/// request chain and a direct lobby load, as at the end of the last step.
	/// </summary>
	public void OnClickSkip()
	{
		if (!IsAPIDone)
		{
			skipPopup.SetActive(false);
			if (SingletonGO<UserAccount>.Instance.GetTutorial(4) == 0)
			{
				MonoSingleton<AnalyticsManager>.Instance.TutorialSkip(3);
			}
			if (SingletonGO<UserAccount>.Instance.GetTutorial(5) == 0)
			{
				RequestUserInfo();
			}
			else
			{
				StartCoroutine(LoadSceneLobby());
			}
			IsAPIDone = true;
		}
	}

	/// <summary>
	/// Turns off the block manager's colliders, shows the request indicator and starts the request
	/// chain. The chain covers user info, inventory, characters, oparts, heroes and dice, each
	/// started by the previous request's response handler, and ends in LoadSceneLobby. None of the
	/// handlers reads the response data.
	/// </summary>
	private void RequestUserInfo()
	{
		MonoSingleton<TutorialBlockManager>.Instance.EnableCollider = false;
		WebRequest.UserInfo(ResponseUserInfo);
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 668)));
	}

	private void ResponseUserInfo(WebResponse.ResponseData response)
	{
		WebRequest.InventoryList(ResponseInventoryList);
	}

	private void ResponseInventoryList(WebResponse.ResponseData response)
	{
		WebRequest.UserCharacterList(-1, ResponseUserCharacterList);
	}

	private void ResponseUserCharacterList(WebResponse.ResponseData response)
	{
		WebRequest.UserOpartsList(ResponseUserOpartsList);
	}

	private void ResponseUserOpartsList(WebResponse.ResponseData response)
	{
		WebRequest.UserHeroList(ResponseUserHeroList);
	}

	private void ResponseUserHeroList(WebResponse.ResponseData response)
	{
		WebRequest.UserDiceList(ResponseUserDeckList);
	}

	/// <summary>
	/// Handler for the UserDiceList response and the last link of the chain.
	/// </summary>
	private void ResponseUserDeckList(WebResponse.ResponseData response)
	{
		StartCoroutine(LoadSceneLobby());
	}

	/// <summary>
	/// Shows the loading panel and loads the lobby as a single scene, updating the bar from the
	/// operation's progress. Unity holds progress at 0.9 while scene activation is not allowed, so
	/// the loop stops there instead of waiting for isDone. The bar is then filled, and after 0.5
	/// seconds activation is allowed and the back-button manager is turned on.
	/// </summary>
	private IEnumerator LoadSceneLobby()
	{
		LoadingPanel.alpha = 1f;
		loadingProgressBar.value = 0f;
		AsyncOperation operation = MonoSingleton<UnityHelper.SceneManager>.Instance.LoadSceneAsyncOperation(UnityHelper.SceneManager.eSceneType.Lobby, UnityEngine.SceneManagement.LoadSceneMode.Single, false);
		while (!operation.isDone)
		{
			loadingProgressBar.value = operation.progress;
			if (operation.progress >= 0.9f)
			{
				break;
			}
			yield return null;
		}
		loadingProgressBar.value = 1f;
		yield return new WaitForSeconds(0.5f);
		operation.allowSceneActivation = true;
		MonoSingleton<BackButtonManager>.Instance.enabled = true;
	}
}
