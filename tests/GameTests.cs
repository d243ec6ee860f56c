// Part game: the board, its players and rules, the tutorials. Each test runs the project's own classes as the
// game joins them: the board that LandMGR lays out from the ready-to-go packet and the tables' rows, players
// made by CPlayer.Create, the server's packets handed to ActionMGR the way GameController's listeners hand them.
// What a test builds itself is only what the scenes, prefabs and downloaded tables would hold: a few table rows,
// placeholder bundle files, the prefabs' parts (map pivots, land colliders, the land card's labels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityHelper;
using Xunit;

public class GameTests : EngineTest
{
	// ------------------------------------------------------------------ the board

	const int Lands = 24;      // a 7x7 board: corners at 0, 6, 12, 18
	const int StartIdx = 100, CityIdx = 101;

	static void Bundle(string name)
	{
		string file = Path.Combine(Application.persistentDataPath, "AssetBundles", name.ToLower());
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, new byte[] { 1 });
	}

	static TableMGR Tables()
	{
		TableMGR tables = SingletonGO<TableMGR>.Instance;
		tables.BlockInfoData.SetData("BlockData/Block", "[{\"Idx\":100,\"Type\":5,\"CapaCost\":[-1],\"Toll\":[0],\"LandmarkIdx\":-1},"
			+ "{\"Idx\":101,\"Type\":1,\"CapaCost\":[100,50,60,200],\"Toll\":[10,20,30,40],\"LandmarkIdx\":-1}]");
		tables.ResourceBlockModelInfoData.SetData("BlockData/RES_BlockModel", "[{\"BlockIdx\":100,\"BlockModel\":\"block_corner\",\"BlockObject\":-1},{\"BlockIdx\":101,\"BlockModel\":\"block_city\",\"BlockObject\":-1}]");
		tables.ResourceBlockInfoData.SetData("BlockData/RES_Block", "[]");
		tables.ResourceBuildInfoData.SetData("BlockData/BuildingResName", "[{\"BuildingStyle\":0,\"BlockTypeValue\":1,\"BuildLevel\":1,\"ResName\":\"villa_\"},"
			+ "{\"BuildingStyle\":0,\"BlockTypeValue\":1,\"BuildLevel\":2,\"ResName\":\"building_\"}]");
		tables.CharHeroInfoData.SetData("CharHero", "[{\"HeroIdx\":500,\"charResIdx\":50,\"OnOff\":1}]");
		tables.CharacterInfoData.SetData("Char", "[{\"ResIdx\":50,\"CharNameStrIdx\":0}]");
		tables.ResourceCharHeroInfoData.SetData("RES_CharHero", "[{\"Idx\":50,\"Model\":\"hero_a\",\"ImagePrefab\":\"a\"}]");
		tables.CharMoveSpeedInfoData.SetData("CharMoveSpeed", "[{\"Idx\":1,\"DiceMin\":1,\"DiceMax\":24,\"MapSevenSpeed\":100,\"MapNineSpeed\":100}]");
		foreach (string b in new[] { "block/block_city", "block/block_corner", "block/blockinfo", "block/blockinfo_corner", "character/hero_a",
			"map/pvp/map_test", "ui/prefab/game", "ui/prefab/etc/goods_7x7", "ui/prefab/etc/money_7x7", "blockbuilding/villa_red" })
			Bundle(b);
		Player.RegisterPrefab("map_test", typeof(MapPivots));
		Player.RegisterPrefab("goods_7x7", typeof(Goods));
		Player.RegisterPrefab("block_city", typeof(BoxCollider));
		Player.RegisterPrefab("block_corner", typeof(BoxCollider));
		Player.RegisterPrefab("BlockInfo", typeof(LandCardParts));
		PoolManager.CreatePool("block/BlockInfo", "BlockInfo", "BlockInfo", Lands, PoolManager.PoolMode.Once);
		PoolManager.CreatePool("block/BlockInfo_Corner", "BlockInfo_Corner", "BlockInfo_Corner", 4, PoolManager.PoolMode.Once);
		return tables;
	}

	// The InGame scene as the host registers it, its controller held inactive after its Awake: its Start plays
	// the whole match with the game server (the server stand-in's part), so the board is laid as Start_Enter lays it.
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

		var maps = new List<string>();
		for (int i = 0; i < Lands; i++)
			maps.Add("{\"BlockIdx\":" + (i % 6 == 0 ? StartIdx : CityIdx) + ",\"ColorIdx\":-1,\"SlotIndex\":" + i + "}");
		AppMGR app = SingletonGO<AppMGR>.Instance;
		app.ResponseReadyToGo = ResponseGame.Create<ResponseReadyToGo>("{\"GameMode\":\"PVP\",\"Maps\":[" + string.Join(",", maps)
			+ "],\"Settings\":[{\"MapSize\":7,\"RES_MapBG\":\"map_test\",\"MapFileName\":\"map_test\"}]}");
		app.SettingInfo = app.ResponseReadyToGo.GetSettingInfo();
		SingletonGO<UserAccount>.Instance.GameMode = GameController.GameMode.Pvp;
		SingletonGO<LandMGR>.Instance.LoadByStageInfo(app.SettingInfo);
		return SingletonGO<LandMGR>.Instance;
	}

	// A player as GameController.SpawnPlayers makes one: CPlayer.Create, its user id, on its start land.
	static CNetPlayer Spawn(long userId, int index, int startLand = 0)
	{
		CNetPlayer player = CPlayer.Create<CNetPlayer>(index, 500, "p" + userId, (int)CUserItemInvenInfo.eType.HERO);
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
		for (int i = 0; i < Lands; i++)
		{
			CBlock land = board.GetLandByBoardCoord(i);
			Assert.Equal(i, land.SlotId);
			Assert.Equal(i % 6 == 0, land.m_IsAtCorner);
			Assert.Equal(i % 6 == 0 ? StartIdx : CityIdx, land.GetBaseInfo().Idx);
		}
		// a city whose four CapaCost entries are set can be built up to its landmark; its land sits on its pivot
		CBlock city = board.GetLandByBoardCoord(7);
		Assert.Equal(CBlock.eBuildLevel.LEVEL4, city.MaxBuildLevel);
		Assert.Equal(new Vector3(36, 0, 6), city.transform.position);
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
		CBlock land = board.GetLandByBoardCoord(3);

		// the buy result: the land is the buyer's at level 1 with its toll, the buyer's money goes down by its price
		CActionBase bought = Receive(typeof(CActionPvpUpdateGameState), 500031,
			"{\"Updated\":{\"Lands\":[{\"Id\":3,\"OwnerId\":1,\"BuildLevel\":1,\"Toll\":10}],\"Users\":[{\"Id\":1,\"Money\":900}]}}");
		Assert.True(Player.RunUntil(() => bought.IsDone, 60));
		Assert.Same(buyer, land.Owner);
		Assert.Equal(10, land.CurToll);
		Assert.Equal("10", land.m_UiTollfee.text);
		Assert.Equal(900, buyer.CurrentMoney);

		// the toll: the visitor pays 10 to the owner
		CActionBase paid = Receive(typeof(CActionPvpUpdateGameState), 500031,
			"{\"Updated\":{\"Users\":[{\"Id\":1,\"Money\":910},{\"Id\":2,\"Money\":990}]}}");
		Assert.True(Player.RunUntil(() => paid.IsDone, 60));
		Assert.Equal(910, buyer.CurrentMoney);
		Assert.Equal(990, visitor.CurrentMoney);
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
		CBlock city = board.GetLandByBoardCoord(3), start = board.GetLandByBoardCoord(0);
		var levels = new[] { CBlock.eBuildLevel.LEVEL1, CBlock.eBuildLevel.LEVEL2, CBlock.eBuildLevel.LEVEL3, CBlock.eBuildLevel.LEVEL4 };

		// each level costs its own CapaCost entry; the start land's disabled (-1) entry costs nothing
		Assert.Equal(new[] { 100, 50, 60, 200 }, Array.ConvertAll(levels, l => city.GetSalePrice(me, true, l)));
		Assert.Equal(0, start.GetSalePrice(me, true));
		// the toll of a level adds the Toll entries of every level up to it
		Assert.Equal(new long[] { 10, 30, 60, 100 }, Array.ConvertAll(levels, l => city.GetTollFee(l)));

		// the server grows a land's costs and tolls by a percent, each rounded down
		CActionBase grown = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Updated\":{\"Lands\":[{\"Id\":3,\"GrowCapaCost\":15,\"GrowToll\":15}]}}");
		Assert.True(Player.RunUntil(() => grown.IsDone, 60));
		Assert.Equal(115, city.GetSalePrice(me, true));
		Assert.Equal(11 + 23 + 34, city.GetTollFee(CBlock.eBuildLevel.LEVEL3));
		Assert.Equal(115, city.m_BlockInfoData.CostValue[0]);
	}

	[Theory]
	[InlineData(CBlock.eBuildLevel.LEVEL1, 10)]
	[InlineData(CBlock.eBuildLevel.LEVEL2, 30)]
	[InlineData(CBlock.eBuildLevel.LEVEL3, 60)]
	[InlineData(CBlock.eBuildLevel.LEVEL4, 100)]
	public void AVisitorPaysTheTollTheLandCardShowsForItsLevel(CBlock.eBuildLevel level, long toll)
	{
		LandMGR board = Board();
		CNetPlayer visitor = Spawn(2, 2);
		CBlock city = board.GetLandByBoardCoord(3);
		city.CurBuildLevel = level;

		Assert.Equal(toll, city.GetTollFee(level));          // the land card (GameUI_OwnerCard)
		Assert.Equal(toll, city.GetTollFee(visitor));        // the toll info and the AI's choice of land
	}

	[Fact]
	public void ALandsTollRateMultipliesItsTollAndShowsOnTheLand()
	{
		LandMGR board = Board();
		CNetPlayer owner = Spawn(1, 1), visitor = Spawn(2, 2);
		CBlock city = board.GetLandByBoardCoord(3);

		CActionBase bought = Receive(typeof(CActionPvpUpdateGameState), 500031,
			"{\"Updated\":{\"Lands\":[{\"Id\":3,\"OwnerId\":1,\"BuildLevel\":1,\"Toll\":10,\"CntTimes\":2}]}}");
		Assert.True(Player.RunUntil(() => bought.IsDone, 60));

		Assert.Equal(20, city.GetTollFee(visitor));
		Assert.True(city.m_UiRate.gameObject.activeSelf);
		Assert.Equal("x2", city.m_UiRate.text);
		Assert.Equal(2, city.m_BlockInfoData.TollLevel[0]);
	}

	[Fact]
	public void ALandCanBeBoughtOnlyWhenEmptyAboveItsLevelAndAffordable()
	{
		LandMGR board = Board();
		CNetPlayer rich = Spawn(1, 1), poor = Spawn(2, 2);
		rich.SetMoney(1000);
		poor.SetMoney(50);
		CBlock city = board.GetLandByBoardCoord(3);
		int price;

		Assert.True(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL1, true, out price, true, 1));
		Assert.Equal(100, price);
		Assert.False(city.CanBuy(poor, CBlock.eBuildLevel.LEVEL1, true, out price, true, 1));
		Assert.Equal(100, price);
		Assert.True(city.CanBuy(poor, CBlock.eBuildLevel.LEVEL1, false, out price, true, 1));

		// bought at level 1: the land is no longer empty, and only a higher level can be bought
		CActionBase bought = Receive(typeof(CActionPvpUpdateGameState), 500031, "{\"Updated\":{\"Lands\":[{\"Id\":3,\"OwnerId\":1,\"BuildLevel\":1}]}}");
		Assert.True(Player.RunUntil(() => bought.IsDone, 60));
		Assert.Equal(CBlock.eBuildLevel.LEVEL1, city.CurBuildLevel);
		Assert.False(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL1, true, out price, true, 1));
		Assert.False(city.CanPlayerBuyLand(poor, false));
		// the landmark can be bought while none stands, at its own cost
		Assert.True(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL4, true, out price, true, 1));
		Assert.Equal(200, price);

		rich.IsBankrupted = true;
		Assert.False(city.CanBuy(rich, CBlock.eBuildLevel.LEVEL4, true, out price, true, 1));
	}

	[Fact]
	public void ATakeoverResultWithItsPaymentPlaysOut()
	{
		Board();
		Spawn(1, 1);
		Spawn(2, 2);
		SingletonGO<TableMGR>.Instance.MoneyMoveCountInfoData.SetData("MoneyMoveCnt", "[{\"Idx\":1,\"MoneyMin\":0,\"MoneyMax\":9999,\"MoneyCnt\":3}]");
		Player.RunFrames(2);

		// 306031 for a takeover that was paid: the result's payment (sender, receiver) shows, then the queue goes on
		CActionBase result = Receive(typeof(CActionPvpTakeOverResult), 306031, "{\"UserId\":1,\"LandId\":3,\"PayType\":306,"
			+ "\"Sender\":[{\"UserId\":1,\"Price\":200}],\"Receiver\":[{\"UserId\":2,\"Price\":200}],"
			+ "\"PayRecord\":{\"PayType\":306,\"Sender\":[{\"UserId\":1,\"Price\":200}],\"Receiver\":[{\"UserId\":2,\"Price\":200}]}}");
		Assert.True(Player.RunUntil(() => result.IsDone, 120));
	}

	[Theory]
	[InlineData(20, 6, 2)]      // forward over the start land
	[InlineData(1, -3, 22)]     // backward over the start land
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
		Assert.Equal(Vector3.one, me.transform.localScale);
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

	// The tutorial scene's 9x9 board: 32 lands 5 units apart, corners every 8th, and its map rows (none needed).
	static TutorialBlockManager TutorialBoard()
	{
		TableMGR tables = SingletonGO<TableMGR>.Instance;
		tables.StageSlotInfoData.Value["SlotData/TutorialStage_1-1_9_map"] = new List<CStageSlotInfo>();
		tables.SettingInfoData.Value["SlotData/TutorialStage_1-1_9_setting"] = new List<CSettingInfo> { new CSettingInfo() };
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

// The map prefab's pivots: Lands/0..23 around the 7x7 square, 6 units apart.
public class MapPivots : MonoBehaviour
{
	void Awake()
	{
		Transform lands = new GameObject("Lands").transform;
		lands.SetParent(transform, false);
		for (int i = 0; i < 24; i++)
		{
			int side = i / 6, k = i % 6;
			Vector3 p = side == 0 ? new Vector3(k, 0, 0) : side == 1 ? new Vector3(6, 0, k) : side == 2 ? new Vector3(6 - k, 0, 6) : new Vector3(0, 0, 6 - k);
			Transform pivot = new GameObject(i.ToString()).transform;
			pivot.SetParent(lands, false);
			pivot.localPosition = p * 6f;
		}
	}
}

// The land card prefab's parts that CBlock finds by name: the toll plate with its label, the rate label, the icon.
public class LandCardParts : MonoBehaviour
{
	void Awake()
	{
		Transform plate = Part("Sprite(TollBG)", transform).gameObject.AddComponent<UISprite>().transform;
		Part("Label(Toll)", plate).gameObject.AddComponent<UILabel>();
		Part("Label(Rate)", transform).gameObject.AddComponent<UILabel>();
		Part("board_icon", transform);
	}

	static Transform Part(string name, Transform parent)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		return t;
	}
}
