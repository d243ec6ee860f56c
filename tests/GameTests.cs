// Part game: the board, its players and rules, the tutorials. Each test runs the project's own classes as the
// game joins them: the board that LandMGR lays out from the ready-to-go packet and the tables' rows, players
// made by CPlayer.Create, the server's packets handed to ActionMGR the way GameController's listeners hand them.
// The tables are the shipped ones (src/Resources/XML/KR) and the board is the first PvP map's; the scene and the
// prefabs are the host's (Scenes.Register). What a test builds itself is what the patch and the game's loading
// would leave: placeholder bundle files, the land cards' pools.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityHelper;
using Xunit;

public class GameTests : EngineTest
{
	// ------------------------------------------------------------------ the board

	// The first PvP map as the game ships it (SlotData/PvpStage_1_9): a 9x9 board of 32 lands, corners every 8th.
	const string MapFile = "PvpStage_1_9";
	const int Lands = 32;
	const int City = 3, OtherCity = 9;      // two of its cities (Type 1 blocks with four build levels)
	const int Historic = 16;                // its historic site (the third corner)

	static JArray Slots() { return GameServer.Tables.Rows("SlotData/" + MapFile + "_map"); }
	static JObject Setting() { return (JObject)GameServer.Tables.Rows("SlotData/" + MapFile + "_setting")[0]; }

	/// <summary>The shipped Block row of a slot of the map.</summary>
	static JObject BlockRow(int slot)
	{
		return GameServer.Tables.Row("BlockData/Block", "Idx", (int)Slots().First(s => (int)s["SlotIndex"] == slot)["BlockIdx"]);
	}

	static int[] Column(JObject row, string name) { return row[name].Select(v => (int)v).ToArray(); }

	// The shipped tables and the blank bundles as the patch window leaves them; the land cards' pools as the game's
	// loading preloads them.
	static void Tables()
	{
		LobbyScene.LoadShippedTables();
		LobbyScene.PatchBundles();
		PoolManager.CreatePool("block/BlockInfo", "BlockInfo", "BlockInfo", 28, PoolManager.PoolMode.Once);
		PoolManager.CreatePool("block/BlockInfo_Corner", "BlockInfo_Corner", "BlockInfo_Corner", 4, PoolManager.PoolMode.Once);
	}

	// The players' character card: the first CharCard row (the stand-in's new player's card).
	static int Card() { return (int)GameServer.Tables.Rows("CharCard")[0]["CardIdx"]; }

	// The InGame scene as the host registers it, its controller held inactive after its Awake: its Start plays
	// the whole match with the game server (the server stand-in's part), so the board is laid as Start_Enter lays it
	// from the ready-to-go packet that the stand-in sends for the map (its slot rows and setting row).
	static GameController Game;

	static LandMGR Board()
	{
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
		{
			Game = GameObject.Find("GameController").GetComponent<GameController>();
			Game.gameObject.SetActive(false);
		};
		UnityEngine.SceneManagement.SceneManager.LoadScene("InGame");
		Player.RunFrames(1);
		Tables();
		Game.m_Players = new List<CPlayer>();

		var packet = new JObject { ["GameMode"] = "PVP", ["Maps"] = Slots(), ["Settings"] = new JArray(Setting()) };
		AppMGR app = SingletonGO<AppMGR>.Instance;
		app.ResponseReadyToGo = ResponseGame.Create<ResponseReadyToGo>(packet.ToString());
		app.SettingInfo = app.ResponseReadyToGo.GetSettingInfo();
		SingletonGO<UserAccount>.Instance.GameMode = GameController.GameMode.Pvp;
		SingletonGO<LandMGR>.Instance.LoadByStageInfo(app.SettingInfo);
		return SingletonGO<LandMGR>.Instance;
	}

	// A player as GameController.SpawnPlayers makes one: CPlayer.Create with its character card, its user id, on its start land.
	static CNetPlayer Spawn(long userId, int index, int startLand = 0)
	{
		CNetPlayer player = CPlayer.Create<CNetPlayer>(index, Card(), "p" + userId, (int)CUserItemInvenInfo.eType.CARD);
		player.UID = userId;
		player.SetupPlayingOrder(new ResponseReadyToGo.OrderData { UserId = userId, UserTurn = index }, new CNetPlayerInfo { UserId = userId });
		Game.m_Players.Add(player);
		player.LocateOnLand(SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(startLand));
		return player;
	}

	// A packet of the game server as GameClient hands it to GameController's listener, which queues its action.
	static CActionBase Receive(Type action, int command, string json)
	{
		return SingletonGO<ActionMGR>.Instance.RequestAction(action, new object[] { new PacketEvent(command, json) });
	}

	static int On(CPlayer player)
	{
		CBlock land = SingletonGO<LandMGR>.Instance.GetLandByPlayerLocatedOn(player);
		return land != null ? land.SlotId : -1;
	}

	// ------------------------------------------------------------------ jobs

	[Fact]
	public void TheBoardIsLaidFromTheReadyToGoPacketAndTheBlockRows()
	{
		LandMGR board = Board();

		Assert.Equal(Lands, board.Count);
		foreach (JObject slot in Slots())
		{
			int i = (int)slot["SlotIndex"];
			CBlock land = board.GetLandByBoardCoord(i);
			Assert.Equal(i, land.SlotId);
			Assert.Equal(i % 8 == 0, land.m_IsAtCorner);
			Assert.Equal((int)slot["BlockIdx"], land.GetBaseInfo().Idx);
		}
		// a city whose four CapaCost entries are set can be built up to its landmark; its land sits on its pivot
		// (the second side's first land of the host's map, 6 units apart)
		CBlock city = board.GetLandByBoardCoord(OtherCity);
		Assert.Equal(CBlock.eBuildLevel.LEVEL4, city.MaxBuildLevel);
		Assert.Equal(new Vector3(48, 0, 6), city.transform.position);
	}

	[Fact]
	public void ActionsOfATurnRunOneAfterAnotherInTheOrderTheyCame()
	{
		ActionMGR actions = SingletonGO<ActionMGR>.Instance;
		var log = new List<string>();
		IEnumerator Step(string name, int frames)
		{
			log.Add(name + " begins");
			for (int i = 0; i < frames; i++) yield return null;
			log.Add(name + " ends");
		}

		actions.RequestAction(typeof(CActionCoroutine), null, routine: Step("result", 3));
		actions.RequestAction(typeof(CActionCoroutine), null, routine: Step("pass", 1));
		// an immediate action starts at once, beside the queue
		actions.RequestAction(typeof(CActionCoroutine), null, queueType: ActionQueueType.Immediate, routine: Step("toast", 10));
		Assert.Equal(new[] { "toast begins" }, log);
		Assert.False(actions.IsActionComplete());

		Assert.True(Player.RunUntil(actions.IsActionComplete, 60));
		Assert.Equal(new[] { "toast begins", "result begins", "result ends", "pass begins", "pass ends", "toast ends" }, log);
		Assert.Equal(3, actions.ActionCount);
	}

	[Fact]
	public void TheServersMovePacketWalksThePlayerTheRolledSteps()
	{
		Board();
		CNetPlayer me = Spawn(1, 1);
		Player.RunFrames(2);
		Assert.Equal(0, On(me));

		// 500021 after the dice result: walk (WithStep 1) the five steps of a 2 and a 3
		CActionBase move = Receive(typeof(CActionPvpPlayerMove), 500021, "{\"MoveResult\":[{\"AfterPos\":-1,\"Step\":5,\"UserId\":1,\"WithStep\":1}]}");

		Assert.True(Player.RunUntil(() => move.IsDone, 300));
		Assert.Equal(5, On(me));
		Assert.False(me.IsRunning);
		Assert.Equal(SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(5).transform.position, me.transform.position);
		Assert.False(SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(0).IsPlayerOn(me));
	}

	[Fact]
	public void BuyingALandAndPayingItsTollComeWithTheServersStatePacket()
	{
		LandMGR board = Board();
		CNetPlayer buyer = Spawn(1, 1), visitor = Spawn(2, 2);
		CBlock land = board.GetLandByBoardCoord(City);
		int price = Column(BlockRow(City), "CapaCost")[0], toll = Column(BlockRow(City), "Toll")[0];

		// the buy result: the land is the buyer's at level 1 with its toll, the buyer's money goes down by its price
		CActionBase bought = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Updated\":{\"Lands\":[{\"Id\":" + City + ",\"OwnerId\":1,\"BuildLevel\":1,\"Toll\":" + toll
			+ "}],\"Users\":[{\"Id\":1,\"Money\":" + (1000 - price) + "}]}}");
		Assert.True(Player.RunUntil(() => bought.IsDone, 60));
		Assert.Same(buyer, land.Owner);
		Assert.Equal(toll, land.CurToll);
		Assert.Equal(toll.ToString(), land.m_UiTollfee.text);
		Assert.Equal(1000 - price, buyer.CurrentMoney);

		// the toll: the visitor pays it to the owner
		CActionBase paid = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Updated\":{\"Users\":[{\"Id\":1,\"Money\":" + (1000 - price + toll)
			+ "},{\"Id\":2,\"Money\":" + (1000 - toll) + "}]}}");
		Assert.True(Player.RunUntil(() => paid.IsDone, 60));
		Assert.Equal(1000 - price + toll, buyer.CurrentMoney);
		Assert.Equal(1000 - toll, visitor.CurrentMoney);
		Assert.Same(buyer, land.Owner);
	}

	[Fact]
	public void TheTutorialsRollMovesItsTokenToTheLandItCounts()
	{
		TutorialBlockManager board = TutorialBoard();
		TutorialPlayer token = TutorialToken(board[5]);

		// a roll of 6 from land 5: the token stops on the corner it crosses (8), then lands on 11
		WayPoint path = board.CalculateWayPoint(token.AboveBlock, 6);
		bool arrived = false;
		path.OnComplete = () => arrived = true;
		token.Move(path);

		Assert.True(Player.RunUntil(() => arrived, 120));
		Assert.Same(board[11], token.AboveBlock);
		Assert.Equal(board[11].GetPosition(), token.transform.position);
		Assert.Equal(TutorialPlayer.AnimationState.IDLE, token.State);
	}

	[Fact]
	public void TheTutorialPageShowsItsStepsOneAtATimeAndFinishesOnce()
	{
		var contents = new TutorialContent[11];
		GameObject pageObject = new GameObject("UITutorialInGameStep1");
		pageObject.SetActive(false);
		UITutorialInGameStep1 page = pageObject.AddComponent<UITutorialInGameStep1>();
		for (int i = 0; i < contents.Length; i++)
		{
			// the page prefab's contents: each a tap-to-continue action
			GameObject content = new GameObject("Content" + i);
			content.transform.SetParent(pageObject.transform, false);
			contents[i] = content.AddComponent<TutorialContent>();
			Wire(contents[i], "tutorialData", content.AddComponent<TutorialAction>());
		}
		page.Contents = contents;
		pageObject.SetActive(true);

		// as TutorialStage drives a page: each finished step asks for the next content
		var shown = new List<int>();
		int finished = 0;
		page.OnStepStart = step => shown.Add(step);
		page.OnStepFinished = step => page.NextContent();
		page.OnFinished = () => finished++;
		page.Execute();

		for (int i = 0; i < contents.Length; i++)
		{
			for (int j = 0; j < contents.Length; j++)
				Assert.Equal(i == j, contents[j].gameObject.activeSelf);
			contents[i].Data.gameObject.SendMessage("OnClick");    // the player's tap on the step
		}

		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, shown);
		Assert.True(page.IsFinished);
		Assert.False(pageObject.activeSelf);
		Assert.Equal(1, finished);
		page.StepFinish();
		Assert.Equal(1, finished);
	}

	[Fact]
	public void ALandsPricesAndTollsComeFromItsBlockRow()
	{
		LandMGR board = Board();
		CNetPlayer me = Spawn(1, 1);
		CBlock city = board.GetLandByBoardCoord(City), start = board.GetLandByBoardCoord(0);
		int[] cost = Column(BlockRow(City), "CapaCost"), toll = Column(BlockRow(City), "Toll");
		var levels = new[] { CBlock.eBuildLevel.LEVEL1, CBlock.eBuildLevel.LEVEL2, CBlock.eBuildLevel.LEVEL3, CBlock.eBuildLevel.LEVEL4 };

		// each level costs its own CapaCost entry; the start land's disabled (-1) entry costs nothing
		Assert.Equal(cost, Array.ConvertAll(levels, l => city.GetSalePrice(me, true, l)));
		Assert.Equal(-1, Column(BlockRow(0), "CapaCost")[0]);
		Assert.Equal(0, start.GetSalePrice(me, true));
		// the toll of a level adds the Toll entries of every level up to it
		Assert.Equal(new long[] { toll[0], toll[0] + toll[1], toll[0] + toll[1] + toll[2], toll.Sum() }, Array.ConvertAll(levels, l => city.GetTollFee(l)));

		// the server grows a land's costs and tolls by a percent, each rounded down
		CActionBase grown = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Updated\":{\"Lands\":[{\"Id\":" + City + ",\"GrowCapaCost\":15,\"GrowToll\":15}]}}");
		Assert.True(Player.RunUntil(() => grown.IsDone, 60));
		Assert.Equal(cost[0] + cost[0] * 15 / 100, city.GetSalePrice(me, true));
		Assert.Equal(toll.Take(3).Sum(t => t + t * 15 / 100), city.GetTollFee(CBlock.eBuildLevel.LEVEL3));
		Assert.Equal(cost[0] + cost[0] * 15 / 100, city.m_BlockInfoData.CostValue[0]);
	}

	[Theory]
	[InlineData(CBlock.eBuildLevel.LEVEL1)]
	[InlineData(CBlock.eBuildLevel.LEVEL4)]
	public void AVisitorPaysTheTollTheLandCardShowsForItsLevel(CBlock.eBuildLevel level)
	{
		LandMGR board = Board();
		CNetPlayer visitor = Spawn(2, 2);
		CBlock city = board.GetLandByBoardCoord(City);
		city.CurBuildLevel = level;
		long toll = Column(BlockRow(City), "Toll").Take((int)level).Sum();

		Assert.Equal(toll, city.GetTollFee(level));          // the land card (GameUI_OwnerCard)
		Assert.Equal(toll, city.GetTollFee(visitor));        // the toll info and the AI's choice of land
	}

	[Fact]
	public void ALandsTollRateMultipliesItsTollAndShowsOnTheLand()
	{
		LandMGR board = Board();
		CNetPlayer owner = Spawn(1, 1), visitor = Spawn(2, 2);
		CBlock city = board.GetLandByBoardCoord(City);
		int toll = Column(BlockRow(City), "Toll")[0];

		CActionBase bought = Receive(typeof(CActionPvpUpdateGameState), 500031,
			"{\"Updated\":{\"Lands\":[{\"Id\":" + City + ",\"OwnerId\":1,\"BuildLevel\":1,\"Toll\":" + toll + ",\"CntTimes\":2}]}}");
		Assert.True(Player.RunUntil(() => bought.IsDone, 60));

		Assert.Equal(2 * toll, city.GetTollFee(visitor));
		Assert.True(city.m_UiRate.gameObject.activeSelf);
		Assert.Equal("x2", city.m_UiRate.text);
		Assert.Equal(2, city.m_BlockInfoData.TollLevel[0]);
	}

	[Fact]
	public void ALandCanBeBoughtOnlyWhenEmptyAboveItsLevelAndAffordable()
	{
		LandMGR board = Board();
		CNetPlayer rich = Spawn(1, 1), poor = Spawn(2, 2);
		int[] cost = Column(BlockRow(City), "CapaCost");
		rich.SetMoney(1000);
		poor.SetMoney(cost[0] - 1);
		CBlock city = board.GetLandByBoardCoord(City);
		int price;

		Assert.True(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL1, true, out price, true, 1));
		Assert.Equal(cost[0], price);
		Assert.False(city.CanBuy(poor, CBlock.eBuildLevel.LEVEL1, true, out price, true, 1));
		Assert.Equal(cost[0], price);
		Assert.True(city.CanBuy(poor, CBlock.eBuildLevel.LEVEL1, false, out price, true, 1));

		// bought at level 1: the land is no longer empty, and only a higher level can be bought
		CActionBase bought = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Updated\":{\"Lands\":[{\"Id\":" + City + ",\"OwnerId\":1,\"BuildLevel\":1}]}}");
		Assert.True(Player.RunUntil(() => bought.IsDone, 60));
		Assert.Equal(CBlock.eBuildLevel.LEVEL1, city.CurBuildLevel);
		Assert.False(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL1, true, out price, true, 1));
		Assert.False(city.CanPlayerBuyLand(poor, false));
		// the landmark can be bought while none stands, at its own cost
		Assert.True(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL4, true, out price, true, 1));
		Assert.Equal(cost[3], price);

		rich.IsBankrupted = true;
		Assert.False(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL4, true, out price, true, 1));
	}

	[Fact]
	public void ATakeoverResultWithItsPaymentPlaysOut()
	{
		Board();
		Spawn(1, 1);
		Spawn(2, 2);
		Player.RunFrames(2);

		// 306031 for a takeover that was paid: the result's payment (sender, receiver) shows, then the queue goes on
		CActionBase result = Receive(typeof(CActionPvpTakeOverResult), 306031, "{\"UserId\":1,\"LandId\":" + City + ",\"PayType\":306,"
			+ "\"Sender\":[{\"UserId\":1,\"Price\":200}],\"Receiver\":[{\"UserId\":2,\"Price\":200}],"
			+ "\"PayRecord\":{\"PayType\":306,\"Sender\":[{\"UserId\":1,\"Price\":200}],\"Receiver\":[{\"UserId\":2,\"Price\":200}]}}");
		Assert.True(Player.RunUntil(() => result.IsDone, 120));
	}

	[Theory]
	[InlineData(28, 6, 2)]      // forward over the start land
	[InlineData(1, -3, 30)]     // backward over the start land
	public void AMoveWrapsAroundTheBoard(int from, int step, int to)
	{
		LandMGR board = Board();
		CNetPlayer me = Spawn(1, 1, from);
		Player.RunFrames(2);

		Assert.Equal(to, board.GetLandByDistanceFromLand(board.GetLandByBoardCoord(from), step).SlotId);
		CActionBase move = Receive(typeof(CActionPvpPlayerMove), 500021, "{\"MoveResult\":[{\"AfterPos\":-1,\"Step\":" + step + ",\"UserId\":1,\"WithStep\":1}]}");
		Assert.True(Player.RunUntil(() => move.IsDone, 300));
		Assert.Equal(to, On(me));
	}

	[Fact]
	public void TheServerCanPutThePlayerStraightOnALand()
	{
		Board();
		CNetPlayer me = Spawn(1, 1, 2);
		Player.RunFrames(2);

		// not walking (WithStep 0): the player teleports to AfterPos, as a space trip does
		CActionBase move = Receive(typeof(CActionPvpPlayerMove), 500021, "{\"MoveResult\":[{\"AfterPos\":15,\"Step\":13,\"UserId\":1,\"WithStep\":0}]}");
		Assert.True(Player.RunUntil(() => move.IsDone, 300));
		Assert.Equal(15, On(me));
		// back to the characters' scale, a static setting that a game on a 9x9 map has raised (playerBar.Start)
		Assert.Equal(Vector3.one * GameSettingsData.GameSettings.CHARICTER_SCALE_MIN, me.transform.localScale);
	}

	[Fact]
	public void TheHistoricSitesEventIsBuiltOnItsBlockAndActsOnThePlayerWhoStopsThere()
	{
		LandMGR board = Board();
		Spawn(1, 1, Historic);
		Player.RunFrames(2);
		CBlock site = board.GetLandByBoardCoord(Historic);
		Assert.True(site.BlockType(H_BLOCK.TYPE_HISTORICSITE));
		int id = (int)GameServer.Tables.Rows("BlockEvent").First(r => (int)r["EventType"] == H_EVENT_TYPE.TYPE_HISTORICSITE)["EventIdx"];
		string siteEvent = "{\"Idx\":1,\"Id\":" + id + ",\"Type\":2,\"CreateLandId\":" + Historic;

		// the site's event as the turns begin: built on its block
		CActionBase created = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Events\":{\"Created\":[" + siteEvent + "}]}}");
		Assert.True(Player.RunUntil(() => created.IsDone, 120));
		Assert.Equal(H_EVENT_TYPE.TYPE_HISTORICSITE, site.m_BlockInfoData.EventType);
		Assert.Equal(id, site.m_BlockInfoData.EventId);
		Assert.Equal(id, site.BlockEventObject.EventIdx);

		// the player stops there: the event acts on him and its popup shows, then the state packet is played out
		CActionBase acted = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Events\":{\"Updated\":[" + siteEvent
			+ ",\"Users\":[{\"Id\":1}],\"CurrentUser\":1}]}}");
		Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<UI_BlockEventInfoPopup>() != null, 120));
		Assert.True(Player.RunUntil(() => acted.IsDone, 300));
	}

	[Theory]
	[InlineData(new[] { 2, 2 }, true)]
	[InlineData(new[] { 2, 5 }, false)]
	[InlineData(new[] { 6 }, false)]
	[InlineData(new[] { 1, 4, 1 }, true)]
	public void EqualDiceMakeADouble(int[] dice, bool isDouble)
	{
		var roll = new DiceResult(null, 1, 1, -1);
		roll.SetValues(new List<int>(dice), 0);
		Assert.Equal(isDouble, roll.IsDouble);
	}

	[Fact]
	public void TheGameEndHoldsTheActionsThatComeAfterItWhileItPlaysOut()
	{
		ActionMGR actions = SingletonGO<ActionMGR>.Instance;
		var log = new List<string>();
		IEnumerator Result()
		{
			// as GameController.ShowResult does first
			actions.StopNextAction();
			log.Add("result");
			for (int i = 0; i < 3; i++) yield return null;
			log.Add("result shown");
		}
		IEnumerator Late() { log.Add("late"); yield break; }

		actions.RequestAction(typeof(CActionCoroutine), null, routine: Result());
		Player.RunFrames(1);
		actions.RequestAction(typeof(CActionCoroutine), null, routine: Late());
		Player.RunFrames(20);

		Assert.Equal(new[] { "result", "result shown" }, log);
		Assert.Equal(1, actions.ActionCount);    // counted from the stop: a next game counts from zero
		actions.Play();
		Player.RunFrames(3);
		Assert.Equal(new[] { "result", "result shown", "late" }, log);
	}

	[Theory]
	[InlineData(false, 1, true)]
	[InlineData(false, 2, false)]
	[InlineData(true, 2, true)]
	[InlineData(true, 3, false)]
	public void TheRankOfTheGameEndDecidesTheWin(bool teams, int rank, bool win)
	{
		SingletonGO<TeamMGR>.Instance.isTeamPVP = teams;
		Assert.Equal(win, ComUtils.CheckIsWin(rank));
	}

	// ------------------------------------------------------------------ the tutorial's board

	// The tutorial scene's 9x9 board: 32 lands 5 units apart, corners every 8th; its map rows are the shipped
	// TutorialStage_1-1_9 ones.
	static TutorialBlockManager TutorialBoard()
	{
		TutorialBlockManager.Create();
		var blocks = new TutorialBlock[32];
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i] = new GameObject("Block" + i).AddComponent<TutorialBlock>();
			blocks[i].Type = i % 8 == 0 ? TutorialBlock.BlockType.CORNER : TutorialBlock.BlockType.NORMAL;
			blocks[i].transform.position = new Vector3(i * 5f, 0, 0);
		}
		Wire(TutorialBlockManager.Instance, "blocks", blocks);
		Player.RunFrames(1);
		Assert.True(TutorialBlockManager.Instance.Initialized);
		return TutorialBlockManager.Instance;
	}

	// As TutorialStage.CreatePlayer makes the player's token from its character model.
	static TutorialPlayer TutorialToken(TutorialBlock on)
	{
		GameObject model = new GameObject("hero_a");
		model.AddComponent<Animation>();
		TutorialPlayer token = model.AddComponent<TutorialPlayer>();
		token.WarpBlock(on);
		Player.RunFrames(1);
		return token;
	}

	// A serialized reference the scene or prefab sets.
	static void Wire(object component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
	}
}
