/*
 * Holds every game data table as one scene-wide singleton and offers lookups over them. Awake
 * builds each table object with the name of its source. SetData later routes an encrypted payload
 * by that name to the matching entry in Container, after decrypting it with the shared key, and
 * Reset clears the loaded tables while Dirty is set. Most getters forward to one table's Find
 * method, and some fall back across several tables, such as the shop and block-event lookups.
 * SetupArenaRewardList derives reward previews for each arena level, and
 * GetOneByTypeofUserCharCardList uses the player's inventory to split the card catalogue into
 * owned and unowned lists.
 */
using System;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Data;
using UnityEngine;

using dalmeTra.BlueMarbleM.Client.InAppPurchase;

/// <summary>
/// Reached through SingletonGO&lt;TableMGR&gt;.Instance, as GetCharacterName and SortGrade do, so
/// every caller shares the same table objects and the same arena reward cache.
/// </summary>
public sealed class TableMGR : SingletonGO<TableMGR>
{
	//! golbal string key.
	internal static byte[] ResourceKey = ComUtils.AESCreateKey("RESOURCE_KEY_PLACEHOLDER");

	/// <summary>
	/// Reset clears the tables only while this flag is true, and afterwards it always sets the flag
	/// back to false. It must therefore be set again before the next Reset has any effect on the
	/// data.
	/// </summary>
	public bool Dirty;

	/// <summary>
	/// SetData finds its target here by comparing GetName, so only providers present in this list
	/// can receive data. Reset calls Reset on every entry in it.
	/// </summary>
	internal List<IResourceData> Container = new List<IResourceData>();

	//! 캐릭터 데이타
    public CharacterInfoData CharacterInfoData { get; private set; }
	//! 플레이어 데이타
    public PlayerInfoData PlayerInfoData { get; private set; }
	//! 캐릭터 기본 카드 데이타
	public CharCardInfoData CharCardInfoData { get; private set; }
	//! 캐릭터 히어로 데이타
	public CharHeroInfoData CharHeroInfoData { get; private set; }
	//! 캐릭터 의상(다이스) 데이타
	public DiceInfoData DiceInfoData { get; private set; }
	//! 캐릭터 NPC 테이블
	public CharNpcInfoData CharNpcInfoData { get; private set; }
	//! 리소스 캐릭터 다이스 테이블
	public ResourceDiceInfoData ResourceDiceInfoData { get; private set; }
	//! 캐릭터 스킬 데이타
	public CharHeroSkillInfoData CharHeroSkillInfoData { get; private set; }
	//! 아이템 테이블
	public ItemNewInfoData ItemNewInfoData { get; private set; }
	//! 뽑기팩 테이블
	public GachaPakageInfoData GachaPakageInfoData { get; private set; }
	//! 패키지 테이블
	public PackageItemInfoData PackageItemInfoData { get; private set; }
	//! 신규가입시 지급되는 아이템 테이블
	public StartItemInfoData StartItemInfoData { get; private set; }
	//! 리소스 아이템 데이타
	public ResourceItemInfoData ResourceItemInfoData { get; private set; }
	//! 모험 아이템 데이타
	public AdventureItemInfoData AdventureItemInfoData { get; private set; }
	//! 모험 골드바 보상 데이타
	public GoldBarBonusInfoData GoldBarBonusInfoData { get; private set; }
	//! 리소스 모험 아이템 데이타
	public ResourceAdventureItemInfoData ResourceAdventureItemInfoData { get; private set; }
	//! 보상 상자 데이타
	public RewardChestInfoData RewardChestInfoData { get; private set; }
	//! 보상 빠른 완료 데이타
	public RewardChestFastCompleteInfoData RewardChestFastCompleteInfoData { get; private set; }
	//! 뽑기 아이템 데이타
	public GachaItemInfoData GachaItemInfoData { get; private set; }
	//! 뽑기 합성 데이타
	public GachaMixInfoData GachaMixInfoData { get; private set; }
	//! 뽑기 확률 데이타
	public GachaProbInfoData GachaProbInfoData { get; private set; }
	//! 모험 테이블
	public AdventureInfoData AdventureInfoData { get; private set; }
	//! 모험 별 보상 테이블
	public AdventureSpaceRewardInfoData AdventureSpaceRewardInfoData { get; private set; }
	//! 모험 칸 별 보상 테이블
	public AdventureHistoricRewardInfoData AdventureHistoricRewardInfoData { get; private set; }
	//! 모험 시간 별 보상 테이블
	public AdventureTimeRewardInfoData AdventureTimeRewardInfoData { get; private set; }
	//! 모험 주사위 보상 데이타
	public AdventureDiceBonusInfoData AdventureDiceBonusInfoData { get; private set; }
	//! 보너스 보상 테이블
	public BonusRewradInfoData BonusRewradInfoData { get; private set; }
	//! 스킬 액션 데이타
	public SkillActionInfoData SkillActionInfoData { get; private set; }
	//! 스킬 조건 데이타
	public SkillCondtionInfoData SkillCondtionInfoData { get; private set; }
	//! 리소스 스킬 액션 데이타 
	public ResourceSkillActionInfoData ResourceSkillActionInfoData { get; private set; }
	//! 캐릭터 주사위 성장 데이터
	public DiceGrowupInfoData DiceGrowupInfoData { get; private set; }
	//! 캐릭터 주사위 스탯 pt 데이터
	public DiceStatPtData DiceStatPtData { get; private set; }
	//! 캐릭터 영웅 고향 데이터
	public CharHeroHomeTownInfoData CharHeroHomeTownInfoData { get; private set; }
	//! NPC그룹 정보 테이블
	public NPCHeroGroupData NPCHeroGroupData { get; private set; }
	//! 캐릭터 오파츠 테이블
	public CharOopartsInfoData CharOopartsInfoData { get; private set; }
	//! 리소스 캐릭터 오파츠 테이블
	public CharOopartsResourceInfoData CharOopartsResourceInfoData { get; private set; }
	//! 캐릭터 오파츠 스킬 테이블
	public CharOopartsSkillInfoData CharOopartsSkillInfoData { get; private set; }
	//! 캐릭터 오파츠 성장 테이블
	public CharOopartsGrowupInfoData CharOopartsGrowupInfoData { get; private set; }
	//! 캐릭터 오파츠 강화 비용 테이블
	public CharOopartsEnhancePriceInfoData CharOopartsEnhancePriceInfoData { get; private set; }
	//! 캐릭터 오파츠 강화 확률 테이블
	public CharOopartsEnhanceProbInfoData CharOopartsEnhanceProbInfoData { get; private set; }
	//! 캐릭터 히어로 리소스 테이블
	public ResourceCharHeroInfoData ResourceCharHeroInfoData { get; private set; }
	//! 캐릭터 히어로 스킬 리소스 테이블
	public ResourceCharHeroSkillInfoData ResourceCharHeroSkillInfoData { get; private set; }
	//! 캐릭터 슬롯(기본 카드) 테이블
	public CharSlotInfoData CharSlotInfoData { get; private set; }
	//! 캐릭터 성장(기본 카드) 테이블
	public CharGrowupInfoData CharGrowupInfoData { get; private set; }
	//! 캐릭터 경험치 테이블
	public CharLvUpExpData CharLvUpExpData { get; private set; }
	//! 캐릭터 스탯 테이블
	public CharStatPtData CharStatPtData { get; private set; }
	//! 캐릭터 리소스 NPC 테이블
	public ResourceCharNpcInfoData ResourceCharNpcInfoData { get; private set; }
	/// <summary>
	/// Rows of the table named RES_Char, read by GetResCharCardByIdx.
	/// </summary>
	public ResourceCharCardInfoData ResourceCharCardInfoData { get; private set; }
	//! 승리시 획득량 증가 
	public SuccessiveWinGoldInfoData SuccessiveWinGoldInfoData { get; private set; }
	//! 도전모드 챕터 정보
	public PvpChaperInfoData PvpChaperInfoData { get; private set; }
	//! 도전모드 Stage 정보
	public PvpStageInfoData PvpStageInfoData { get; private set; }
	//! 도전모드 Stage Map 정보
	public PvpStageMapInfoData PvpStageMapInfoData { get; private set; }
	//! 도전모드 Stage 리소스 정보
	public PvpStageResInfoData PvpStageResInfoData { get; private set; }
	//! 도전모드 Map 정보
	public PvpMapInfoData PvpMapInfoData { get; private set; }
	//! 도전모드 Map 리소스 정보
	public PvpMapResInfoData PvpMapResInfoData { get; private set; }
	//! 도전모드 승리시 보상 상자
	public PvpWinRewardChestInfoData PvpWinRewardChestInfoData { get; private set; }
	//! 스토리 챕터 정보
	public StoryChapterInfoData StoryChapterInfoData { get; private set; }
	//! 스토리 챕터 리소스 정보
	public StoryChapterResourceInfoData StoryChapterResourceInfoData { get; private set; }
	//! 스토리 모드 스테이지 정보
	public StoryModeInfoData StoryModeInfoData { get; private set; }
	//! 블록의 리소스 정보
	public ResourceBlockInfoData ResourceBlockInfoData { get; private set; }
	//! 블록의 리소스 타입 
	public ResourceBlockTypeInfoData ResourceBlockTypeInfoData { get; private set; }
	//! 건물 리소스
	public ResourceBuildInfoData ResourceBuildInfoData { get; private set; }
	//! 리소스 색
	public ResourceSlotColorInfoData ResourceSlotColorInfoData { get; private set; }
	//! 블록의 모델 정보
	public ResourceBlockModelInfoData ResourceBlockModelInfoData { get; private set; }
	//! 오브젝트 애니매이션
	public ResourceObjectAniInfoData ResourceObjectAniInfoData { get; private set; }
	//! 패키지
	public ResourceShopInfoData ResourceShopInfoData { get; private set; }
	//! 도전과제 스테이지
	public ChallengeStageInfoData ChallengeStageInfoData { get; private set; }
	//! 도전과제 종류
	public ChallengeKindInfoData ChallengeKindInfoData { get; private set; }
	//! 출석부
	public AttendanceInfoData AttendanceInfoData { get; private set; }
	//! 일일 미션
	public MissionDailyInfoData MissionDailyInfoData { get; private set; }
	//! 주간 미션
	public MissionWeeklyInfoData MissionWeeklyInfoData { get; private set; }
	//! 미션 종류
	public MissionKindsInfoData MissionKindsInfoData { get; private set; }
	//! 업적
	public AchievementEventInfoData AchievementEventInfoData { get; private set; }
	//! 일일 업적
	public DailyQuestInfoData DailyQuestInfoData { get; private set; }
	//! 퀘스트 종류
	public Quest_kindsInfoData Quest_kindsInfoData { get; private set; }
	//! 특수 보상 
	public SpecialRewardInfoData SpecialRewardInfoData { get; private set; }
	//! 상점 일반 상품
	public ShopNormalData ShopNormalData { get; private set; }
	//! 상점 상품
	public ShopGoodsData ShopGoodsData { get; private set; }
	//! 상점 한정 상품
	public ShopLimitedData ShopLimitedData { get; private set; }
	//! 상점 의상 상품
	public ShopCostumeData ShopCostumeData { get; private set; }
	//! 상점 고정 상품 
	public ShopFixedItemData ShopFixedItemData { get; private set; }
	//! 상품 뽑기 확률 강화 정보
	public ProductGachaProbBuffData ProductGachaProbBuffData { get; private set; }
	//! 기타 상품
	public EtcProductData EtcProductData { get; private set; }
	//! 인앱 상품 테이블
	public InAppData InAppData { get; private set; }
	//! 스토리 블록 이벤트 리소스팩키지
	public StoryResourceBlockEventInfoData StoryResourceBlockEventInfoData { get; private set; }
	//! 스토리 블록 이벤트
	public StoryBlockEventInfoData StoryBlockEventInfoData { get; private set; }
	//! 스토리 블록 이벤트 그룹
	public StoryBlockEventGroupInfoData StoryBlockEventGroupInfoData { get; private set; }
	//! 블록 이벤트
	public BlockEventInfoData BlockEventInfoData { get; private set; }
	//! 블록 이벤트 리소스
	public ResourceBlockEventInfoData ResourceBlockEventInfoData { get; private set; }
	//! 블록 이벤트 그룹
	public BlockEventGroupInfoData BlockEventGroupInfoData { get; private set; }
	//! 랜드마크 데이타
	public LandMarkInfoData LandMarkInfoData { get; private set; }
	//! 블록 Info
	public BlockInfoData BlockInfoData { get; private set; }
	//! 설정 정보(Setting.xml) 
	public SettingInfoData SettingInfoData { get; private set; }
	//! 설정 정보(StageSlotData.xml)
	public StageSlotInfoData StageSlotInfoData { get; private set; }
	//! 황금 열쇠 정보
	public GoldKeyInfoData GoldKeyInfoData { get; private set; }
	//! 황금 열쇠 그룹 정보
	public GoldKeyGroupInfoData GoldKeyGroupInfoData { get; private set; }
	//! 사운드 테이블 정보(StageBGMSet.xml)
	public SoundInfoData SoundInfoData { get; private set; }
	//! 스토리 스크립트 정보
	public StageScriptInfoData StageScriptInfoData { get; private set; }
	//! 스테이지 설정 정보(TagetPos.xml)
	public StageSettingInfoData StageSettingInfoData { get; private set; }
	//! 빠른 완료
	public FastCompleteInfoData FastCompleteInfoData { get; private set; }
	//! 시스템 정보
	public SystemInfoData SystemInfoData { get; private set; }
	//! 청구형 마일리지 
	public CashUseMileage CashUseMileage { get; private set; }
	//! 충전형 마일리지
	public ChargeMileage ChargeMileage { get; private set; }
	//! 캐릭터 사용가능 리스트
	public CharCardInventoryInfoData CharCardInventoryInfoData { get; private set; }
	//! 유물 사용가능 리스트
	public OopartsInventoryInfoData OopartsInventoryInfoData { get; private set; }
	//! 초대 이벤트 보상 테이블
	public FBIviteEventRewardInfoData FBIviteEventRewardInfoData { get; private set; }
	//! 친구초대 수락 보상 테이블
	public FBAcceptUARewardInfoData FBAcceptUARewardInfoData { get; private set; }
	//! 소셜 스테이지
	public SocialStageInfoData SocialStageInfoData { get; private set; }
	//! 소셜 스테이지 리소스
	public SocialStageResInfoData SocialStageResInfoData { get; private set; }
	//! 소셜 Map 정보
	public SocialMapInfoData SocialMapInfoData { get; private set; }
	//! 소셜 Map 리소스 정보
	public SocialMapResInfoData SocialMapResInfoData { get; private set; }
	//! 캐릭터 선택 정보
	public CharChoiceInfoData CharChoiceInfoData { get; private set; }
	//! 캐릭터 이동 속도 정보
	public CharMoveSpeedInfoData CharMoveSpeedInfoData { get; private set; }
	//! 캐릭터 현재 이동 노말, 하이퍼 정보
	public MoneyMoveCountInfoData MoneyMoveCountInfoData { get; private set; }
	//! 성장 가이드 단계
	public GrowGuideInfoData GrowGuideInfoData { get; private set; }
	//! 성장 가이드 보상
	public GuidePackageInfoData GuidePackageInfoData { get; private set; }
	//! 누적 뽑기 보상
	public AccumulatedGachaItemData AccumulatedGachaItemData { get; private set; }
	//! 국가 코드
	public CountryCodeData CountryCodeData { get; private set; }
	//! 광고 보상
	public ADRewardData ADRewardData { get; private set; }
	//! 가이드 웹 페이지 링크
	public GuideWebLinkData GuideWebLinkData { get; private set; }
	//! 통화 코드
	public CurrencyCodeData CurrencyCodeData { get; private set; }
    //! 튜토리얼 퀘스트
    public TutorialQuestData TutorialQuestData { get; private set; }
    //! 금지 단어 리스트
    public BannedWordsData BannedWordsData { get; private set; }
    //! 의상 정보
    public CostumeData CostumeData { get; private set; }
    //! 의상 리소스 정보
    public ResCostumeData ResCostumeData { get; private set; }
    //! 의상 PA스킬 정보
    public CostumePASkillData CostumePASkillData { get; private set; }
    //! 의상 PR스킬 정보
    public CostumePRSkillData CostumePRSkillData { get; private set; }
    //! 의상 성장 정보
    public CostumeGrowUpInfoData CostumeGrowUpInfoData { get; private set; }
    //! 셀렉트 박스 정보
    public SelectBoxInfo SelectBoxInfo { get; private set; }
    //! Theme Data Table
    public ThemeDataTable ThemeDataTable { get; private set; }
	
	//! 컬롭 추가
	public CollaboData CollaboData { get; private set; }


	/// <summary>
	/// Takes a table name and its encrypted text, and gives the decrypted text to the first
	/// Container entry whose GetName equals the name. An unknown name is ignored silently. Any
	/// exception from the search, the decryption or the provider's own SetData is caught, and only
	/// the table name is logged as an error, so one bad payload does not stop the caller from
	/// loading the other tables.
	/// </summary>
	public void SetData(string name, string encrypt)
	{
		try
		{
			// The comparison uses string.Equals, so case matters. A null name never matches,
			// because Equals(null) returns false, and it is then ignored like any unknown name.
			IResourceData provider = Container.Find(item => { return item.GetName().Equals(name); });
			if (provider != null)
			{
				// Decryption runs only after a provider is found, so payloads for unknown names
				// are never decrypted.
				string decrypted = ComUtils.AESDecrypt256(ResourceKey, encrypt);
				provider.SetData(name, decrypted);
			}
		}
		catch { Debug.LogError(name); }
	}

	/// <summary>
	/// Unity calls Awake when the component wakes. Every getter depends on these objects, so a
	/// lookup made before Awake reads a null property. Each constructor receives the table name
	/// that SetData later matches against GetName.
	/// </summary>
	void Awake()
	{
		this.CharacterInfoData = new CharacterInfoData("Char");
        this.PlayerInfoData = new PlayerInfoData("PlayerInfo");
		this.CharCardInfoData = new CharCardInfoData("CharCard");
		this.CharHeroInfoData = new CharHeroInfoData("CharHero");
		this.DiceInfoData = new DiceInfoData("Dice");
		this.CharNpcInfoData = new CharNpcInfoData("CharNPC");
		this.ResourceDiceInfoData = new ResourceDiceInfoData("RES_Dice");
		this.CharHeroSkillInfoData = new CharHeroSkillInfoData("HeroSkill");
		this.ItemNewInfoData = new ItemNewInfoData("Item");
		this.GachaPakageInfoData = new GachaPakageInfoData("GachaPakage");
		this.PackageItemInfoData = new PackageItemInfoData("PackageItem");
		this.StartItemInfoData = new StartItemInfoData("StartItem");
		this.ResourceItemInfoData = new ResourceItemInfoData("RES_Item");
		this.AdventureItemInfoData = new AdventureItemInfoData("AdvItem");
		this.GoldBarBonusInfoData = new GoldBarBonusInfoData("GoldBarBonus");
		this.ResourceAdventureItemInfoData = new ResourceAdventureItemInfoData("RES_AdvItem");
		this.RewardChestInfoData = new RewardChestInfoData("RewardChest");
		this.RewardChestFastCompleteInfoData = new RewardChestFastCompleteInfoData("RewardChestFastComplete");
		this.GachaItemInfoData = new GachaItemInfoData("GachaItem");
		this.GachaMixInfoData = new GachaMixInfoData("GachaMix");
		this.GachaProbInfoData = new GachaProbInfoData("GachaProb");
		this.AdventureInfoData = new AdventureInfoData("Adventure");
		this.AdventureSpaceRewardInfoData = new AdventureSpaceRewardInfoData("SpaceReward");
		this.AdventureHistoricRewardInfoData = new AdventureHistoricRewardInfoData("HistoricReward");
		this.AdventureTimeRewardInfoData = new AdventureTimeRewardInfoData("TimeReward");
		this.AdventureDiceBonusInfoData = new AdventureDiceBonusInfoData("AdventureDiceBonus");
		this.BonusRewradInfoData = new BonusRewradInfoData("BonusRewrad");
		this.SkillActionInfoData = new SkillActionInfoData("SkillAction");
		this.SkillCondtionInfoData = new SkillCondtionInfoData("SkillCondition");
		this.ResourceSkillActionInfoData = new ResourceSkillActionInfoData("RES_SkillAction");
		this.DiceGrowupInfoData = new DiceGrowupInfoData("DiceGrowupInfo");
		this.DiceStatPtData = new DiceStatPtData("DiceStatPt");
		this.CharHeroHomeTownInfoData = new CharHeroHomeTownInfoData("CharHeroHometown");
		this.NPCHeroGroupData = new NPCHeroGroupData("NPCHeroGroup");
		this.CharOopartsInfoData = new CharOopartsInfoData("Ooparts");
		this.CharOopartsResourceInfoData = new CharOopartsResourceInfoData("RES_Ooparts");
		this.CharOopartsSkillInfoData = new CharOopartsSkillInfoData("OopartsSkill");
		this.CharOopartsGrowupInfoData = new CharOopartsGrowupInfoData("OopartsGrowupInfo");
		this.CharOopartsEnhancePriceInfoData = new CharOopartsEnhancePriceInfoData("OopartsEnhancePrice");
		this.CharOopartsEnhanceProbInfoData = new CharOopartsEnhanceProbInfoData("OopartsEnhanceProb");
		this.ResourceCharHeroInfoData = new ResourceCharHeroInfoData("RES_CharHero");
		this.ResourceCharHeroSkillInfoData = new ResourceCharHeroSkillInfoData("RES_CharHeroSkill");
		this.CharSlotInfoData = new CharSlotInfoData("CharSlotInfo");
		this.CharGrowupInfoData = new CharGrowupInfoData("CharGrowupInfo");
		this.CharLvUpExpData = new CharLvUpExpData("CharLvUpExp");
		this.CharStatPtData = new CharStatPtData("CharStatPt");
		this.ResourceCharNpcInfoData = new ResourceCharNpcInfoData("RES_CharNPC");
		this.ResourceCharCardInfoData = new ResourceCharCardInfoData("RES_Char");
		this.SuccessiveWinGoldInfoData = new SuccessiveWinGoldInfoData("SuccessiveWinGold");
		this.PvpChaperInfoData = new PvpChaperInfoData("PvpChapter");
		this.PvpStageInfoData = new PvpStageInfoData("PvpStage");
		this.PvpStageMapInfoData = new PvpStageMapInfoData("PvpStageMap");
		this.PvpStageResInfoData = new PvpStageResInfoData("PvpStageRes");
		this.PvpMapInfoData = new PvpMapInfoData("PvpMap");
		this.PvpMapResInfoData = new PvpMapResInfoData("PvpMapRes");
		this.PvpWinRewardChestInfoData = new PvpWinRewardChestInfoData("PvpWinRewardChest");
		this.StoryChapterInfoData = new StoryChapterInfoData("StoryChapter");
		this.StoryChapterResourceInfoData = new StoryChapterResourceInfoData("StoryRes");
		this.StoryModeInfoData = new StoryModeInfoData("StoryStage");
		this.ResourceBlockInfoData = new ResourceBlockInfoData("RES_Block");
		this.ResourceBlockTypeInfoData = new ResourceBlockTypeInfoData("RES_BlockType");
		this.ResourceBuildInfoData = new ResourceBuildInfoData("BuildingResName");
		this.ResourceSlotColorInfoData = new ResourceSlotColorInfoData("RES_SlotColor");
		this.ResourceBlockModelInfoData = new ResourceBlockModelInfoData("RES_BlockModel");
		this.ResourceObjectAniInfoData = new ResourceObjectAniInfoData("RES_ObjectAni");
		this.ResourceShopInfoData = new ResourceShopInfoData("RES_Product");
		this.ChallengeStageInfoData = new ChallengeStageInfoData("ChallengeStage");
		this.ChallengeKindInfoData = new ChallengeKindInfoData("ChallengeKind");
		this.AttendanceInfoData = new AttendanceInfoData("Attendance");
		this.MissionDailyInfoData = new MissionDailyInfoData("MissionWork_Daily");
		this.MissionWeeklyInfoData = new MissionWeeklyInfoData("MissionWork_Weekly");
		this.MissionKindsInfoData = new MissionKindsInfoData("MissionWork_Kinds");
		this.AchievementEventInfoData = new AchievementEventInfoData("Achievement");
		this.DailyQuestInfoData = new DailyQuestInfoData("DailyQuest");
		this.Quest_kindsInfoData = new Quest_kindsInfoData("Quest_kinds");
		this.SpecialRewardInfoData = new SpecialRewardInfoData("SpecialReward");
		this.ShopNormalData = new ShopNormalData("ShopNormal");
		this.ShopGoodsData = new ShopGoodsData("ShopGoods");
		this.ShopLimitedData = new ShopLimitedData("LimitedProduct");
		this.ShopCostumeData = new ShopCostumeData("ShopCostume");
		this.ShopFixedItemData = new ShopFixedItemData("ShopFixedItem");
		this.ProductGachaProbBuffData = new ProductGachaProbBuffData("ProductGachaProbBuff");
		this.EtcProductData = new EtcProductData("EtcProduct");
		this.InAppData = new InAppData("IAP");
		this.StoryResourceBlockEventInfoData = new StoryResourceBlockEventInfoData("RES_StoryBlockEvent");
		this.StoryBlockEventInfoData = new StoryBlockEventInfoData("StoryBlockEvent");
		this.StoryBlockEventGroupInfoData = new StoryBlockEventGroupInfoData("StoryBlockEventGroup");
		this.BlockEventInfoData = new BlockEventInfoData("BlockEvent");
		this.ResourceBlockEventInfoData = new ResourceBlockEventInfoData("RES_BlockEvent");
		this.BlockEventGroupInfoData = new BlockEventGroupInfoData("BlockEventGroup");
		this.LandMarkInfoData = new LandMarkInfoData("Landmark");
		this.BlockInfoData = new BlockInfoData("Block");
		this.GoldKeyInfoData = new GoldKeyInfoData("Goldkey");
		this.GoldKeyGroupInfoData = new GoldKeyGroupInfoData("GoldKeyGroup");
		this.FastCompleteInfoData = new FastCompleteInfoData("FastComplete");
		// Only the Thailand service target uses the system table named System_TH, and every other
		// target uses System. Both go into the same SystemInfoData property, so callers never
		// branch on region.
		if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
		{
			this.SystemInfoData = new SystemInfoData("System_TH");
		}
		else
		{
			this.SystemInfoData = new SystemInfoData("System");
		}

		this.CashUseMileage = new CashUseMileage("CashUseMileage");
		this.ChargeMileage = new ChargeMileage("ChargeMileage");
		this.CharCardInventoryInfoData = new CharCardInventoryInfoData("CharCardInventory");
		this.OopartsInventoryInfoData = new OopartsInventoryInfoData("OopartsInventory");
		this.FBIviteEventRewardInfoData = new FBIviteEventRewardInfoData("FBIviteEventReward");
		this.FBAcceptUARewardInfoData = new FBAcceptUARewardInfoData("FBAcceptUAReward");
		this.SocialStageInfoData = new SocialStageInfoData("SocialStage");
		this.SocialStageResInfoData = new SocialStageResInfoData("SocialStageRes");
		this.SocialMapInfoData = new SocialMapInfoData("SocialMap");
		this.SocialMapResInfoData = new SocialMapResInfoData("SocialMapRes");
		this.CharChoiceInfoData = new CharChoiceInfoData("CharChoice");
		this.CharMoveSpeedInfoData = new CharMoveSpeedInfoData("CharMoveSpeed");
		this.MoneyMoveCountInfoData = new MoneyMoveCountInfoData("MoneyMoveCnt");
		this.GrowGuideInfoData = new GrowGuideInfoData("GrowGuide");
		this.GuidePackageInfoData = new GuidePackageInfoData("GuidePackage");
		this.AccumulatedGachaItemData = new AccumulatedGachaItemData("CumulativeGachaReward");
		this.CountryCodeData = new CountryCodeData("CountryCode");
		this.ADRewardData = new ADRewardData("ADReward");
		this.GuideWebLinkData = new GuideWebLinkData("GuideWebLink");
		this.CurrencyCodeData = new CurrencyCodeData("CurrencyCode");
        this.TutorialQuestData = new TutorialQuestData("Tutorial_Quest");
        this.BannedWordsData = new BannedWordsData("BannedWords");
        this.CostumeData = new CostumeData("Costume");
        this.ResCostumeData = new ResCostumeData("RES_Costume");
        this.CostumePASkillData = new CostumePASkillData("CostumePASkill");
        this.CostumePRSkillData = new CostumePRSkillData("CostumePRSkill");
        this.CostumeGrowUpInfoData = new CostumeGrowUpInfoData("CostumeGrowUpInfo");
        this.SelectBoxInfo = new SelectBoxInfo("SelectBox");

		// These five tables are built without a name, unlike the rest. Reset clears them with
		// direct calls after the Container loop.
		this.SettingInfoData = new SettingInfoData();
		this.StageSlotInfoData = new StageSlotInfoData();
		this.StageScriptInfoData = new StageScriptInfoData();
		this.StageSettingInfoData = new StageSettingInfoData();
		this.SoundInfoData = new SoundInfoData();
		
		this.ThemeDataTable = new ThemeDataTable("Theme");
		
		this.CollaboData = new CollaboData("Collabo");
	}

	/// <summary>
	/// When Dirty is false this only leaves Dirty false. When Dirty is true it resets every
	/// Container entry, then the five unnamed tables, and drops the cached arena rewards.
	/// </summary>
	public void Reset()
	{
		if (Dirty)
		{
			for (int i = 0; i < Container.Count; ++i)
			{
				Container[i].Reset();
			}

			this.SettingInfoData.Reset();
			this.StageSlotInfoData.Reset();
			this.StageScriptInfoData.Reset();
			this.StageSettingInfoData.Reset();
			this.SoundInfoData.Reset();
			// SetupArenaRewardList builds only when the cache is null, so clearing it here makes
			// the next call rebuild the previews from the reloaded tables. Without this,
			// GetArenaReward would keep serving the old previews.
			ArenaRewardList = null;
		}
		Dirty = false;
	}

	/// <summary>
	/// Chains the hero lookup into the character table. The hero index gives a CCharHeroInfo, whose
	/// charResIdx finds the CCharInfo, and that row's CharNameStrIdx is turned into display text by
	/// StrMGR.
	/// </summary>
	public string GetCharacterName(int characterId)
	{
		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(characterId);
		return SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
	}

	/// <summary>
	/// Returns every player-info row whose Index equals the argument, so one index can map to
	/// several rows or to none.
	/// </summary>
	public List<CPlayerInfo> GetPlayerInfoByIndex(int _index)
	{
		return this.PlayerInfoData.Value.FindAll(_item => { return _item.Index == _index; });
	}

    /// <summary>
    /// 기본키를 이용한 캐릭터 정보 반활
    /// </summary>
    public CCharInfo GetCharInfoByResIdx(int index)
    {
		 return this.CharacterInfoData.FindFromResourceIndex(index);
    }
    /// <summary>
    /// 기본키를 이용한 캐릭터 정보 반활
    /// </summary>
    public CCharInfo GetCharInfoByHeroIdx(int heroIdx)
    {
		// The hero row's charResIdx is the key into CharacterInfoData. GetCharacterName relies on
		// this same mapping from hero to character.
		CCharHeroInfo charHeroInfo = this.GetCharHeroInfoByIdx(heroIdx);
		return this.CharacterInfoData.FindFromResourceIndex(charHeroInfo.charResIdx);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 카드 정보 반활
    /// </summary>
    public CCharCardInfo GetCharCardInfoByIdx(int index,bool isAll = true)
    {
        return this.CharCardInfoData.FindFromCardIndex(index, isAll);
    }

	/// <summary>
	/// 캐릭터 리소스 인덱스로 정보 가져오기
	/// </summary>
	public List<CCharCardInfo> GetCharCardInfoByResIdx(int index, bool isAll = true)
	{
		return this.CharCardInfoData.FindFromResIdx(index, isAll);
	}

    /// <summary>
    /// 기본키를 이용한 캐릭터 영웅 정보 반활
    /// </summary>
    public CCharHeroInfo GetCharHeroInfoByIdx(int index ,bool isAll = true)
    {
        return this.CharHeroInfoData.FindFromHeroIndex(index, isAll);
    }

	public CCharHeroInfo GetCharHeroNextStarUpInfoByIdx(int resourceIndex, int stars, bool isAll = true)
	{
		return this.CharHeroInfoData.FindFromHeroNextStarUp(resourceIndex, stars, isAll);
	}

    /// <summary>
    /// 기본키를 이용한 캐릭터 영웅 정보 반활
    /// </summary>
    public CCharHeroHomeTownInfo GetCharHeroHomeTownInfoByResIdx(int charResourceIndex)
    {
        return this.CharHeroHomeTownInfoData.FindFromCharacterResourceIndex(charResourceIndex);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 NPC 리스트 반활
    /// </summary>
    public List<CNPCHeroGroup> GetNPCHeroGropInfoByGroupID(int groupId)
    {
        return this.NPCHeroGroupData.FindFromGroupId(groupId);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 스킬 정보 반활
    /// </summary>
    public CCharHeroSkillInfo GetCharHeroSkillInfoBySkillIdx(int skillIndex)
    {
        return this.CharHeroSkillInfoData.FindFromSkillIndex(skillIndex);
    }
    
    /// <summary>
    /// 기본키를 이용한 캐릭터 NPC 정보 반활
    /// </summary>
    public CCharNpcInfo GetCharNpcInfoByIdx(int npcIndex)
    {
        return this.CharNpcInfoData.FindFromNPCIndex(npcIndex);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 오파츠 정보 반활
    /// </summary>
    public CCharOopartsInfo GetOopartsInfoByIdx(int index, bool isAll = true)
    {
        return this.CharOopartsInfoData.FindFromIndex(index, isAll);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 오파츠 리소스 정보 반활
    /// </summary>
    public CCharOopartsResourceInfo GetOopartsResourceInfoByResIdx(int resourceIndex)
    {
        return this.CharOopartsResourceInfoData.FindFromResourceIndex(resourceIndex);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 오파츠 스킬 정보 반활
    /// </summary>
    public CCharOopartsSkillInfo GetOopartsSkillInfoByIdx(int index)
    {
        return this.CharOopartsSkillInfoData.FindFromIndex(index);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 오파츠 성장 정보 반활
    /// </summary>
    public CCharOopartsGrowupInfo GetCharOopartsGrowupInfoByGrade(int grade)
    {
        return this.CharOopartsGrowupInfoData.FindFromGrade(grade);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 오파츠 강화 비용 정보 반활
    /// </summary>
    public CCharOopartsEnhancePriceInfo GetCharOopartsEnhancePriceInfoByGrade(int grade)
    {
        return this.CharOopartsEnhancePriceInfoData.FindFromGrade(grade);
    }

    /// <summary>
    /// 기본키를 이용한 캐릭터 오파츠 강화 확률 정보 반활
    /// </summary>
    public CCharOopartsEnhanceProbInfo GetCharOopartsEnhanceProbInfoInfoByGrade(int grade)
    {
        return this.CharOopartsEnhanceProbInfoData.FindFromGrade(grade);
    }

    /// <summary>
    /// 기본키를 이용한 상점 상품 반활
    /// </summary>
    public CShopItem GetShopItem(int productIdx)
    {
        // Tables are tried in this order: goods, normal, limited, costume, then guide packages,
        // and the first hit wins. If two tables hold the same product index, the earlier table
        // shadows the later one. Guide-package rows are a different type, so a match there is
        // wrapped through CShopItem.Create.
        CShopItem result = this.ShopGoodsData.FindFromProductIdx(productIdx);
        if (result != null)
        {
            return result;
        }

        result = this.ShopNormalData.FindFromProductIdx(productIdx);
        if (result != null)
        {
            return result;
        }

        result = this.ShopLimitedData.FindFromProductIdx(productIdx);
        if (result != null)
        {
            return result;
        }

        result = this.ShopCostumeData.FindFromProductIdx(productIdx);
        if (result != null)
        {
            return result;
        }

		GuidePackageInfoData.GuidePackageData guidePackage = this.GuidePackageInfoData.GetGuidePackageDataFromdIdx(productIdx);
		if (guidePackage != null)
		{
			return CShopItem.Create(guidePackage);
		}

        return null;
    }

    /// <summary>
    /// 기본키를 이용한 상점 상품 반활
    /// </summary>
    public string GetShopProductCode(int productIdx)
    {
			// Searches in the same order as GetShopItem, so both methods resolve a product index
			// to the same row. The row's IAPIdx is then mapped to a store product code through
			// InAppData. Returns string.Empty when no table has the index.
			CShopItem result = this.ShopGoodsData.FindFromProductIdx(productIdx);
			if (result != null)
			{
				return this.InAppData.GetProductCode(result.IAPIdx);
			}

			result = this.ShopNormalData.FindFromProductIdx(productIdx);
			if (result != null)
			{
				return this.InAppData.GetProductCode(result.IAPIdx);
			}

			result = this.ShopLimitedData.FindFromProductIdx(productIdx);
			if (result != null)
			{
				return this.InAppData.GetProductCode(result.IAPIdx);
			}

			result = this.ShopCostumeData.FindFromProductIdx(productIdx);
			if (result != null)
			{
				return this.InAppData.GetProductCode(result.IAPIdx);
			}

			GuidePackageInfoData.GuidePackageData guidePackage = this.GuidePackageInfoData.GetGuidePackageDataFromdIdx(productIdx);
			if (guidePackage != null)
			{
				return this.InAppData.GetProductCode(guidePackage.IAPIdx);
			}

			return string.Empty;
    }

	/// <summary>
	/// Builds the store product list from the IAP table alone, without looking at the shop tables.
	/// Returns null with a warning when the table or its rows are missing, and otherwise a list
	/// that may be empty.
	/// </summary>
	public List<dalmeTra.BlueMarbleM.Client.InAppPurchase.Product> GetShopProducts()
	{
		if (this.InAppData == null || this.InAppData.Value == null)
		{
			Debug.LogWarning("TableMGR.GetShopProducts() : IAP Data is NULL!");
			return null;
		}

		Dictionary<string, string> productDic = new Dictionary<string, string>();
		List<dalmeTra.BlueMarbleM.Client.InAppPurchase.Product> productList = new List<dalmeTra.BlueMarbleM.Client.InAppPurchase.Product>();
		for (int i = 0; i < this.InAppData.Value.Count; ++i)
		{
			InAppData.InAppItem inAppItem = this.InAppData.Value[i];
			// Null rows are skipped, and so are rows whose IAPIdx gives a null or empty product
			// code, so such rows never reach the product list.
			if (inAppItem == null)
			{
				continue;
			}
			string productCode = this.InAppData.GetProductCode(inAppItem.IAPIdx);
			if (string.IsNullOrEmpty(productCode))
			{
				continue;
			}
			
			// Rows that share a product code produce a single Product. For example, three IAP rows
			// where two map to the same code yield two products. The dictionary serves only as a
			// set of the codes already added.
			if (productDic.ContainsKey(productCode) == false)
			{
				// Every product is created as Consumable, whatever its row holds.
				dalmeTra.BlueMarbleM.Client.InAppPurchase.Product product = dalmeTra.BlueMarbleM.Client.InAppPurchase.Product.Create(productCode, ProductType.Consumable);
				// A code is recorded only after Product.Create returns a product. If it returns
				// null for one row, a later row with the same code gets another attempt.
				if (product != null)
				{
					productList.Add(product);
					productDic.Add(productCode, productCode);
				}
			}
		}

		return productList;
	}

    /// <summary>
    /// 캐릭터 등급을 숫자 -> 문자열로 반환
    /// </summary>
    public string CharacterGradeConverter(int _grade)
    {
        // Grade1 through Grade7 map in order to C, B, A, S, SS, SSS and SSSS. For example,
        // (int)eCharacterGrade.Grade4 returns "S", and any other value returns string.Empty.
        string returnValue = string.Empty;

        switch (_grade)
        {
            case (int)eCharacterGrade.Grade1:
                returnValue = "C";
                break;
            case (int)eCharacterGrade.Grade2:
                returnValue = "B";
                break;
            case (int)eCharacterGrade.Grade3:
                returnValue = "A";
                break;
            case (int)eCharacterGrade.Grade4:
                returnValue = "S";
                break;
			case (int)eCharacterGrade.Grade5:
				returnValue = "SS";
                break;
			case (int)eCharacterGrade.Grade6:
                returnValue = "SSS";
                break;
			case (int)eCharacterGrade.Grade7:
                returnValue = "SSSS";
                break; 
        }
        return returnValue;
    }

    public string OopartsGradeConverter(int grade)
    {
        // Covers the same seven grades as CharacterGradeConverter but returns localised text.
        // Grade1 through Grade7 map in order to OUTGAMEUI strings 42 through 48, and any other
        // value returns string.Empty without calling StrMGR.
        string returnValue = string.Empty;

        switch (grade)
        {
            case (int)eCharacterGrade.Grade1:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 42);
                break;
            case (int)eCharacterGrade.Grade2:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 43);
                break;
            case (int)eCharacterGrade.Grade3:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 44);
                break;
            case (int)eCharacterGrade.Grade4:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 45);
                break;
			case (int)eCharacterGrade.Grade5:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 46);
                break;
			case (int)eCharacterGrade.Grade6:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 47);
                break;
			case (int)eCharacterGrade.Grade7:
                returnValue = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 48);
                break;
        }
        return returnValue;
    }

    public string OopartsGradeString(int grade)
    {
        // Gives the same letters as CharacterGradeConverter for the same inputs: Grade1 through
        // Grade7 give C through SSSS, and anything else gives string.Empty.
        string returnValue = string.Empty;

        switch (grade)
        {
            case (int)eCharacterGrade.Grade1:
                returnValue = "C";
                break;
            case (int)eCharacterGrade.Grade2:
                returnValue = "B";
                break;
            case (int)eCharacterGrade.Grade3:
                returnValue = "A";
                break;
            case (int)eCharacterGrade.Grade4:
                returnValue = "S";
                break;
			case (int)eCharacterGrade.Grade5:
                returnValue = "SS";
                break;
			case (int)eCharacterGrade.Grade6:
                returnValue = "SSS";
                break;
			case (int)eCharacterGrade.Grade7:
                returnValue = "SSSS";
                break;
        }
        return returnValue;
    }

    /// <summary>
    /// 영웅 등급을 숫자 -> 문자열로 반환
    /// </summary>
    public string HeroGradeConverter(int grade)
    {
        // All five grades use OUTGAMEUI string 249 as the format pattern and fill its first
        // placeholder with the grade's own integer value, so the number shown is the enum value
        // itself. Values outside Grade1 to Grade5 return string.Empty.
        string returnValue = string.Empty;

        switch (grade)
        {
            case (int)eHeroGrade.Grade1:
                returnValue = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), (int)eHeroGrade.Grade1);
                break;
            case (int)eHeroGrade.Grade2:
                returnValue = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), (int)eHeroGrade.Grade2);
                break;
            case (int)eHeroGrade.Grade3:
                returnValue = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), (int)eHeroGrade.Grade3);
                break;
			case (int)eHeroGrade.Grade4:
                returnValue = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), (int)eHeroGrade.Grade4);
                break;
			case (int)eHeroGrade.Grade5:
                returnValue = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), (int)eHeroGrade.Grade5);
                break; 
        }
        return returnValue;
    }

    /// <summary>
    /// 리소그 NPC 키를 이용한 정보 반환
    /// </summary>
    public CResCharNpcInfo GetResCharNpcByIdx(int index)
    {
        return this.ResourceCharNpcInfoData.FindFromIndex(index);
    }

    /// <summary>
    /// 리소그 기본 카드 키를 이용한 정보 반환
    /// </summary>
    public CResCharCardInfo GetResCharCardByIdx(int index)
    {
        return this.ResourceCharCardInfoData.FindFromIndex(index);
    }

    /// <summary>
    /// 리소그 히어로 키를 이용한 정보 반환
    /// </summary>
    public CResCharHeroInfo GetResCharHeroByIdx(int index)
    {
        return this.ResourceCharHeroInfoData.FindFromIndex(index);
    }

	public CCharSlotInfo GetCharSlotInfoByGrade(int grade)
	{
		return this.CharSlotInfoData.FindFromGrade(grade);
	}

	public CCharGrowupInfo GetCharGrowupInfoByGrade(int grade)
	{
		return this.CharGrowupInfoData.FindFromGrade(grade);
	}

	public CCharLvUpExp GetCharLvExpInfoByGrade(int grade)
	{
		return this.CharLvUpExpData.FindFromGrade(grade);
	}

	public CSkillActionInfo GetSkillActionInfoByIndex(int index)
	{
		return this.SkillActionInfoData.FindFromIndex(index);
	}

	public CSkillCondtionInfo GetSkillConditionInfoByIndex(int index)
	{
		return this.SkillCondtionInfoData.FindFromIndex(index);
	}

	public CResSkillActionInfo GetResSkillActionInfoByIndex(int index)
	{
		return this.ResourceSkillActionInfoData.FindFromIndex(index);
	}

	public CDiceInfo GetDiceInfoByIndex(int diceIndex)
	{
		return this.DiceInfoData.FindFromDiceIndex(diceIndex);
	}

	public CResDIceInfo GetResDiceInfoByIndex(int resourceIndex)
	{
		return this.ResourceDiceInfoData.FindFromResourceIndex(resourceIndex);
	}

	public DiceGrowupInfo GetDiceEnhancingMoneyByGrade(int grade)
	{
		return this.DiceGrowupInfoData.FindFromGrade(grade);
	}
	
	public CResBlockInfo GetResBlockByIdx(int index)
	{
		return this.ResourceBlockInfoData.FindFromIndex(index);
	}

	/// <summary>
	/// Matches on style, block type and level together. GetResBuildingName wraps this call and
	/// turns a missing row into string.Empty instead of null.
	/// </summary>
	public CResBuildInfo GetResBuild(int style, int blockType, int level)
	{
		return this.ResourceBuildInfoData.FindFromMatch(style, blockType, level);
	}

	public  string GetResBuildingName(int style, int blockType, int level)
	{
		CResBuildInfo info = this.GetResBuild(style, blockType, level);
		if (info != null)
		{
			return info.ResName;
		}
		return string.Empty;
	}

	public CResSlotColorInfo GetResSlotColorbyIdx(int value)
	{
		return this.ResourceSlotColorInfoData.FindFromValue(value);
	}

	public CResBlockModelInfo GetResBlockModelbyBlockIdx(int blockIndex)
	{
		return this.ResourceBlockModelInfoData.FindFromBlockIndex(blockIndex);
	}

	public CStoryChapterInfo GetStoryChapterInfoByIdx(int chapterIndex)
	{
		return this.StoryChapterInfoData.FindFromChapterIndex(chapterIndex);
	}

	public CStoryChapterResourceInfo GetStoryResourceInfoByResIdx(int resourceIndex)
	{
		return this.StoryChapterResourceInfoData.FindFromResourceIndex(resourceIndex);
	}
	
	public CStoryModeInfo GetStoryModeInfoByStageId(int stageIndex)
	{
		return this.StoryModeInfoData.FindFromStageIndex(stageIndex);
	}

	public List<CStoryModeInfo> GetStoryModeInfoByChapterIdx(int chapterIndex)
	{
		return this.StoryModeInfoData.FindFromChapterIndex(chapterIndex);
	}

	public CPvpChaperInfo GetPvPChapterNameByID(string chapterID)
	{
		return this.PvpChaperInfoData.FindFromChapterID(chapterID);
	}

	public CPvpStageInfo GetPvpStageInfoByChapterId(string chapterId, int battlePoint)
	{
		return this.PvpStageInfoData.FindFromMatchBattlePoint(chapterId, battlePoint);
	}

	public CPvpStageInfo GetPvpStageInfoByChapterIdAndStageLevel(string chapterId, int stageLevel)
	{
		return this.PvpStageInfoData.FindFromMatchStageLevel(chapterId, stageLevel);
	}

	public List<CPvpStageInfo> GetPvpStageInfoListByChapterId(string chapterId)
	{
		return this.PvpStageInfoData.FindFromChapterId(chapterId);
	}

	public CPvpStageResInfo GetPvpStageResInfoByIdx(int stageIndex)
	{
		return this.PvpStageResInfoData.FindFromStageIndex(stageIndex);
	}
	
	public CBlockEventInfo GetBlockEventInfoByIdx(int eventIndex)
	{
		// Looks in the general block-event table first and tries the story table only when that
		// returns null. An index present in both therefore resolves to the general row.
		// GetResBlockEventByIdx follows the same order.
		CBlockEventInfo result = this.BlockEventInfoData.FindFromEventIndex(eventIndex);
		if (result == null)
		{
			result = this.StoryBlockEventInfoData.FindFromEventIndex(eventIndex);
		}
		return result;
	}

	public List<CBlockEventGroupInfo> GetBlockEventGroupByGroupId(int groupId)
	{
		// The fallback runs only on null. If the general table returns an empty list, the story
		// table is not consulted.
		var result = this.BlockEventGroupInfoData.FindFromGroupId(groupId);
		if (result == null)
		{
			result = this.StoryBlockEventGroupInfoData.FindFromGroupId(groupId);
		}
		return result;
	}

	public CResBlockEventInfo GetResBlockEventByIdx(int eventIndex)
	{
		CResBlockEventInfo result = this.ResourceBlockEventInfoData.FindFromEventIndex(eventIndex);
		if (result == null)
		{
			result = this.StoryResourceBlockEventInfoData.FindFromEventIndex(eventIndex);
		}
		return result;
	}

	/// <summary>
	/// Returns null when the index has no row. When the row's HaveNext is "y" in either letter
	/// case, the row at index + 1 is appended, so index 7 with HaveNext "Y" yields rows 7 and 8.
	/// Only one following row is ever added, and its own HaveNext is not read.
	/// </summary>
	public List<CResObjectAniInfo> GetResObjectAniByIdx(int index)
	{
		List<CResObjectAniInfo> result = null;
		CResObjectAniInfo row = this.ResourceObjectAniInfoData.FindFromIndex(index);
		if (row != null)
		{
			result = new List<CResObjectAniInfo>();
			result.Add(row);
			if (row.HaveNext != null && row.HaveNext.ToLower() == "y")
			{
				CResObjectAniInfo next = this.ResourceObjectAniInfoData.FindFromIndex(index + 1);
				result.Add(next);
			}
		}
		return result;
	}

    public CItemNewInfo GetItemNewInfoByIdx(int index)
    {
        return this.ItemNewInfoData.FindFromItemIndex(index);
    }

    public CResItemInfo GetResItemInfoByResIdx(int resourceIndex)
    {
        return this.ResourceItemInfoData.FindFromResourceIndex(resourceIndex);
    }
    
    public CAdventureItemInfo GetAdventureItemInfoByIdx(int index, bool isAll = true)
    {
        return this.AdventureItemInfoData.FindFromIndex(index, isAll);
    }

    public CResAdventureItemInfo GetResAdventureItemInfoByResIdx(int resourceIndex)
    {
        return this.ResourceAdventureItemInfoData.FindFromResourceIndex(resourceIndex);
    }

	public CRewardChestInfo GetRewardChestInfoByChestIdx(int chestIndex)
	{
		return this.RewardChestInfoData.FindFromChestIndex(chestIndex);
	}
	public CGachaItemInfo GetGachaItemInfoByIdx(int gachaItemIndex)
	{
		return this.GachaItemInfoData.FindFromGachaItemIndex(gachaItemIndex);
	}

	public CAdventureInfo GetAdventureInfoByIdx(int index)
	{
		return this.AdventureInfoData.FindFromIndex(index);
	}

	public CAdventureDiceBonusInfo GetAdventureDiceBonusInfoByGrade(int grade)
	{
		return this.AdventureDiceBonusInfoData.FindFromGrade(grade);
	}

	public CChallengeStageInfo GetChallengeStageInfoByChallengeKindIdx(int challengeKindIndex,int maxWinCount)
	{
		return this.ChallengeStageInfoData.FindFromMatch(challengeKindIndex, maxWinCount);
	}

	public List<CChallengeStageInfo> GetChallengeWinRewardInfoByChallengeKindIdx(int challengeKindIndex)
	{
		return this.ChallengeStageInfoData.FindFromChallengeKindIndex(challengeKindIndex);
	}

	
	/// <summary>
	/// Copies each daily mission row for the given day into the shared CMissionTypeAll shape, so
	/// daily, weekly and achievement lists can be handled alike. The field names differ between the
	/// two types (RewardCnt becomes Reward_Count, RewardType becomes reward_TypeIdx), so any new
	/// column has to be copied here by hand.
	/// </summary>
	public List<CMissionTypeAll> GetMissionDailyByDay(int day)
	{
		List<CMissionTypeAll> result = new List<CMissionTypeAll>();
		List<CMissionDailyInfo> datas = MissionDailyInfoData.FindFromDay(day);
		for(int i = 0; i < datas.Count; i++)
		{
			CMissionDailyInfo data = datas[i];
			CMissionTypeAll val = new CMissionTypeAll();
			
			val.Idx = data.Idx;
			val.Aparam = data.Aparam;
			val.Reward_Count = data.RewardCnt;
			val.Use_WeekDay = data.UseWeekDay;
			val.ShortCut = data.ShortCut;
			val.reward_Idx = data.RewardIdx;
			val.reward_TypeIdx = data.RewardType;
			val.MissionWork_Kind = data.MissionWorkKind;
			val.MissionWork_Name = data.MissionWorkName;
			val.MissionWork_Detail = data.MissionWorkDetail;
			result.Add(val);
		}
		
		return result;
	}

	/// <summary>
	/// Does the same copy as GetMissionDailyByDay, except that the weekly rows come from
	/// FindFromByDay, which takes no day argument.
	/// </summary>
	public List<CMissionTypeAll> GetMissionWeeklyByDay()
	{
		List<CMissionTypeAll> result = new List<CMissionTypeAll>();
		List<CMissionWeeklyInfo> datas = MissionWeeklyInfoData.FindFromByDay();
		for(int i = 0; i < datas.Count; i++)
		{
			CMissionWeeklyInfo data = datas[i];
			CMissionTypeAll val = new CMissionTypeAll();
			
			val.Idx = data.Idx;
			val.Aparam = data.Aparam;
			val.Reward_Count = data.RewardCnt;
			val.Use_WeekDay = data.UseWeekDay;
			val.ShortCut = data.ShortCut;
			val.reward_Idx = data.RewardIdx;
			val.reward_TypeIdx = data.RewardType;
			val.MissionWork_Kind = data.MissionWorkKind;
			val.MissionWork_Name = data.MissionWorkName;
			val.MissionWork_Detail = data.MissionWorkDetail;
			result.Add(val);
		}
		
		return result;
	}

	/// <summary>
	/// Ignores day and returns a new empty list on every call.
	/// </summary>
	public List<CMissionTypeAll> GetMissionEventByDay(int day)
	{
		List<CMissionTypeAll> result = new List<CMissionTypeAll>();
		return result;
	}
	
	/// <summary>
	/// Parses text of the form YYMMDD_HH. The number before the underscore is split by division:
	/// ymd / 10000 is the year within the century, (ymd % 10000) / 100 is the month, and the last
	/// two digits are the day. These follow a literal "20", with month, day and hour padded to two
	/// digits and "0000" added for minutes and seconds, and the result is parsed with the pattern
	/// yyyyMMddHHmmss. Text without an underscore, or with non-numeric parts, throws.
	/// </summary>
	private DateTime GetDateTime(string Time)
	{
		//YYMMDD_HH
		string[] splitetime = Time.Split(new char[] { '_' });	
		int ymd = int.Parse(splitetime[0]);
		int hour = int.Parse(splitetime[1]);
		int yyyy = ymd/10000;
		int mm = (ymd%10000)/100;
		int dd = (ymd%10000)%100;
		string date = string.Format("20{0:d}{1:d2}{2:d2}{3:d2}0000",yyyy,mm,dd,hour);
		return DateTime.ParseExact(date, "yyyyMMddHHmmss", null);
	}

	/// <summary>
	/// Converts the achievement rows returned by FindFromByDay(0) into CMissionTypeAll. Unlike the
	/// mission converters it also copies OnOff, OnOff_TH, AchievePart, BeforeMissionIdx and
	/// MissionCountType, and it leaves MissionWork_Name unset.
	/// </summary>
	public List<CMissionTypeAll> GetAcheievmentByDay()
	{
		List<CMissionTypeAll> result = new List<CMissionTypeAll>();
		List<CAchievementEventInfo> datas = AchievementEventInfoData.FindFromByDay(0);
		
		for(int i = 0; i < datas.Count; i++)
		{
			CAchievementEventInfo achieveData = datas[i];
			CMissionTypeAll val = new CMissionTypeAll();
			
			val.Idx = achieveData.Idx;
			val.Aparam = achieveData.Aparam;
			val.Reward_Count = achieveData.RewardCnt;
			val.OnOff = achieveData.OnOff;
			val.OnOff_TH = achieveData.OnOff_TH;
			val.Use_WeekDay = achieveData.UseWeekDay;
			val.ShortCut = achieveData.ShortCut;
			val.Achieve_Part = achieveData.AchievePart;
			val.reward_Idx = achieveData.RewardIdx;
			val.reward_TypeIdx = achieveData.RewardType;
			val.MissionWork_Kind = achieveData.MissionWorkKind;
			val.MissionWork_Detail = achieveData.MissionWorkDetail;
			val.BeforeMissionIdx = achieveData.BeforeMissionIdx;
			val.MissionCountType = achieveData.MissionCountType;
            result.Add(val);
		}
		
		return result;
	}

	public CAttendanceInfo GetAttendanceInfoByLoginCnt(int loginCount)
	{
		return this.AttendanceInfoData.FindFromLoginCount(loginCount);
	}


    /// <summary>
    /// Cache keyed by arena stage level, built by SetupArenaRewardList and set to null by Reset.
    /// GetArenaReward calls TryGetValue on it directly, so SetupArenaRewardList must run after
    /// every Reset, or that call throws NullReferenceException.
    /// </summary>
    public Dictionary<int, ArenaRewardClass> ArenaRewardList = null;

    /// <summary>
    /// Builds the cache only when it is null, and later calls do nothing. Levels run upward from
    /// Bronze to Legend, and each result is stored before the next level is computed. SetReward
    /// depends on this: it checks the entries already stored, so an item that a lower level offers
    /// is left out of every higher level.
    /// </summary>
    public void SetupArenaRewardList()
    {
		if (ArenaRewardList == null)
		{
			ArenaRewardList = new Dictionary<int, ArenaRewardClass>();
			for (int i = (int)eArenaStageLevel.Bronze; i <= (int)eArenaStageLevel.Legend; ++i)
			{
				ArenaRewardClass reward = SetReward(i);
				if (reward == null)
				{
					continue;
				}
				ArenaRewardList.Add(i, reward);
			}
		}

    }

    /// <summary>
    /// Returns null for a stage level that has no entry.
    /// </summary>
    public ArenaRewardClass GetArenaReward(int stageLevel)
    {
        ArenaRewardClass rewards;
        if (ArenaRewardList.TryGetValue(stageLevel, out rewards))
            return rewards;
        else
            return null;
    }

    /// <summary>
    /// Builds the reward preview for one arena level of the chapter CHAPTER_WORLDHERO. It walks
    /// that stage's win-reward chests and every row of each chest, sorting the possible outcomes
    /// into three lists: character cards, ooparts and hero pieces. A candidate is skipped if it is
    /// already in this level's list or in any list stored earlier in ArenaRewardList.
    /// </summary>
    private ArenaRewardClass SetReward(int stagelv)
    {
        CPvpStageInfo PvpStageInfo = PvpStageInfoData.FindFromMatchStageLevel("CHAPTER_WORLDHERO", stagelv);

        List<CPvpWinRewardChestInfo> vals = PvpWinRewardChestInfoData.FindFromStageIndex(PvpStageInfo.StageIDX);
        List<CCharCardInfo> ArenaRewardCharCardtempList = new List<CCharCardInfo>();
        List<CCharOopartsInfo> ArenaRewardOopartstempList = new List<CCharOopartsInfo>();
		List<CItemNewInfo> ArenaHeroPieceTempList = new List<CItemNewInfo>();
        for (int j = 0; j < vals.Count; ++j)
        {
            // One chest index can hold several rows, and each row's ResultItemType decides below
            // how that row is expanded.
            List<CRewardChestInfo> ConeItemList = RewardChestInfoData.FindAllFromChestIndex(vals[j].ItemIdx);
            for (int k = 0; k < ConeItemList.Count; ++k)
            {
                // Gacha-mix rows name their outcomes directly. Each target's ResultItemIdx is an
                // item index, and the item's ItemVal is then used as the card or oopart index.
                if (ConeItemList[k].ResultItemType == (int)eRewardChestResultType.GACHA_MIX)
                {
					List<CGachaMixInfo> targetInfos = GachaMixInfoData.FindAllFromGachaItemIndex(ConeItemList[k].ResultItemIdx);
                    for (int s = 0; s < targetInfos.Count; s++)
                    {
                        CItemNewInfo itemData = GetItemNewInfoByIdx(targetInfos[s].ResultItemIdx);
						switch (targetInfos[s].ResultItemType)
						{
							case (int)eVillageItemType.CharCard:
								CCharCardInfo tempchardata = CharCardInfoData.FindFromCardIndex(itemData.ItemVal, false);
								if (!ArenaRewardCharCardtempList.Contains(tempchardata))
								{
									bool check = false;
									// Reads the keys 1 through ArenaRewardList.Count, which are
									// the levels stored so far when levels are numbered from 1
									// without gaps. The same check repeats for every list below.
									for (int l = 0; l < ArenaRewardList.Count; ++l)
									{
										if (ArenaRewardList[l + 1].ArenaRewardCharCardList.Contains(tempchardata))
										{
											check = true;
											break;
										}
									}
									if (check == false)
									{
										ArenaRewardCharCardtempList.Add(tempchardata);
									}
								}
									break;
							case (int)eVillageItemType.CharItem:
								CCharOopartsInfo tempcharitem = CharOopartsInfoData.FindFromIndex(itemData.ItemVal, false);
								// Oopart candidates whose Type equals eOopartsGrade.Relic are
								// never listed.
								if (!ArenaRewardOopartstempList.Contains(tempcharitem) && tempcharitem.Type!=(int)eOopartsGrade.Relic)
								{
									bool check = false;
									for (int l = 0; l < ArenaRewardList.Count; ++l)
									{
										if (ArenaRewardList[l + 1].ArenaRewardOopartList.Contains(tempcharitem))
										{
											check = true;
											break;
										}
									}
									if (check == false)
									{
										ArenaRewardOopartstempList.Add(tempcharitem);
									}
								}
								break;
							// Stack, event and gift items are left out of the preview. Every other
							// result type falls to the default case and goes into the hero-piece
							// list as the item row itself.
							case (int)eVillageItemType.StackItem:
								case (int)eVillageItemType.EventItem:
								case (int)eVillageItemType.GiftItem:
								break;
							default:
								if (!ArenaHeroPieceTempList.Contains(itemData))
								{
									bool check = false;
									for (int l = 0; l < ArenaRewardList.Count; ++l)
									{
										if (ArenaRewardList[l + 1].ArenaHeroPieceList.Contains(itemData))
										{
											check = true;
											break;
										}
									}
									if (check == false)
									{
										ArenaHeroPieceTempList.Add(itemData);
									}
								}
								break;
						}
                    }

                }
				else if(ConeItemList[k].ResultItemType == (int)eRewardChestResultType.GACHA_PROB)
				{
					// Fetches the probability rows for this gacha and this stage level. Only hero
					// pieces and hero coins are kept, and every other result type passes through
					// the switch without effect.
					List<CGachaProbInfo> ProbInfos = GachaProbInfoData.FindAllFromGachaItemIndexnStageLv(ConeItemList[k].ResultItemIdx,stagelv);
					for (int s = 0; s < ProbInfos.Count; s++)
					{
						CItemNewInfo itemData = GetItemNewInfoByIdx(ProbInfos[s].ResultItemIdx);
						switch (ProbInfos[s].ResultItemType)
						{
						case (int)eVillageItemType.HeroPiece:
						case (int)eVillageItemType.HeroCoin:
							if (!ArenaHeroPieceTempList.Contains(itemData))
							{
								bool check = false;
								for (int l = 0; l < ArenaRewardList.Count; ++l)
								{
									if (ArenaRewardList[l + 1].ArenaHeroPieceList.Contains(itemData))
									{
										check = true;
										break;
									}
								}
								if (check == false)
								{
									ArenaHeroPieceTempList.Add(itemData);
								}
							}
							break;
						}
					}
				}
				else if (ConeItemList[k].ResultItemType != (int)eRewardChestResultType.ITEM)
				{
					CGachaItemInfo target = GetGachaItemInfoByIdx(ConeItemList[k].ResultItemIdx);
					List<int> gradeList = new List<int>();
					// For example, a gacha with positive C and A probabilities and zero for the
					// rest gives gradeList [Grade1, Grade3]. Only the grades C through SSS are
					// checked, so Grade7 never enters the list.
					if (target.GradeCprob > 0)
					{
						gradeList.Add((int)eCharacterGrade.Grade1);
					}
					if (target.GradeBprob > 0)
					{
						gradeList.Add((int)eCharacterGrade.Grade2);
					}
					if (target.GradeAprob > 0)
					{
						gradeList.Add((int)eCharacterGrade.Grade3);
					}
					if (target.GradeSprob > 0)
					{
						gradeList.Add((int)eCharacterGrade.Grade4);
					}
					if (target.GradeSSprob > 0)
					{
						gradeList.Add((int)eCharacterGrade.Grade5);
					}
					if (target.GradeSSSprob > 0)
					{
						gradeList.Add((int)eCharacterGrade.Grade6);
					}
					// Result types other than CharCard and CharItem add nothing.
					switch (target.ResultType)
					{
						case (int)eVillageItemType.CharCard:
							for (int iGradeLoop = 0; iGradeLoop < gradeList.Count; ++iGradeLoop)
							{
								// A card must match a listed grade, have OpenArena no higher than
								// this stage's StageLV, and be switched on for the current service
								// target. Together with the check against earlier levels, a card
								// shows up only at the lowest level where it first qualifies.
								List<CCharCardInfo> chardatas = CharCardInfoData.Value.FindAll(item =>
								{
									return item.Grade == gradeList[iGradeLoop] &&
									item.OpenArena <= PvpStageInfo.StageLV &&
									item.GetOnOff(AppSettings.Instance.ServiceTarget) == true;
								});
								for (int i = 0; i < chardatas.Count; ++i)
								{
									if (!ArenaRewardCharCardtempList.Contains(chardatas[i]))
									{
										bool check = false;
										for (int l = 0; l < ArenaRewardList.Count; ++l)
										{
											if (ArenaRewardList[l + 1].ArenaRewardCharCardList.Contains(chardatas[i]))
											{
												check = true;
												break;
											}
										}
										if (check == false)
										{
											ArenaRewardCharCardtempList.Add(chardatas[i]);
										}
									}
								}
							}
							break;
						case (int)eVillageItemType.CharItem:
							for (int iGradeLoop = 0; iGradeLoop < gradeList.Count; ++iGradeLoop)
							{
								List<CCharOopartsInfo> opartsdatas = CharOopartsInfoData.Value.FindAll(item =>
								{
									return item.grade == gradeList[iGradeLoop] &&
									item.OpenArena <= PvpStageInfo.StageLV &&
									item.GetOnOff(AppSettings.Instance.ServiceTarget) == true;
								});
								for (int i = 0; i < opartsdatas.Count; ++i)
								{
									if (!ArenaRewardOopartstempList.Contains(opartsdatas[i]) && opartsdatas[i].Type != (int)eOopartsGrade.Relic)
									{
										bool check = false;
										for (int l = 0; l < ArenaRewardList.Count; ++l)
										{
											if (ArenaRewardList[l + 1].ArenaRewardOopartList.Contains(opartsdatas[i]))
											{
												check = true;
												break;
											}
										}
										if (check == false)
										{
											ArenaRewardOopartstempList.Add(opartsdatas[i]);
										}
									}
								}
							}

							break;
					}
				}

            }
        }
        // The temporary lists are copied into new lists on the returned object. This method always
        // returns a non-null result, with empty lists when nothing qualified.
        ArenaRewardClass result = new ArenaRewardClass();
        result.ArenaRewardCharCardList = new List<CCharCardInfo>();
        result.ArenaRewardCharCardList.AddRange(ArenaRewardCharCardtempList);
        result.ArenaRewardOopartList = new List<CCharOopartsInfo>();
        result.ArenaRewardOopartList.AddRange(ArenaRewardOopartstempList);
		result.ArenaHeroPieceList = new List<CItemNewInfo>();
		result.ArenaHeroPieceList.AddRange(ArenaHeroPieceTempList);
        return result;
    }


    /// <summary>
    /// Preview for one arena level. Because SetReward filters each candidate against the levels
    /// already stored, no entry is shared with another level's lists in ArenaRewardList.
    /// </summary>
    public class ArenaRewardClass
    {
        public List<CCharCardInfo> ArenaRewardCharCardList;
        public List<CCharOopartsInfo> ArenaRewardOopartList;
		public List<CItemNewInfo> ArenaHeroPieceList;
    }

	/// <summary>
	/// Returns two lists: index 0 holds the player's owned cards, one per catalogue card, and index
	/// 1 holds placeholder entries for catalogue cards the player does not own. Both lists are
	/// sorted by SortGrade, and findAll is passed on to GetValueAsInfoBase.
	/// </summary>
	public List<UserCharCard>[] GetOneByTypeofUserCharCardList(bool findAll = true)
	{
		List<CCharCardInfo> datas = this.CharCardInfoData.GetValueAsInfoBase(findAll);

        // Catalogue rows with Type 3 are left out of both lists.
        List<CCharCardInfo> baseChars = datas.FindAll(item => { return item.Type == 3 ? false : true; });

        // On the Facebook game room market, cards of collaboration SPECIAL_2 are removed as well.
        if (AppSettings.Instance.MarketKind == AppSettings.eMarketKind.FacebookGameRoom)
        {
            baseChars.RemoveAll(item => { return item.CollaboIdx == (int)eCharCardCollabo.SPECIAL_2; });
        }

        // A copy of the inventory slots is sorted, so the Slot list keeps its order. After
        // SortUserCharByUsed, the first owned copy of each card is the one with the highest Used,
        // then Level, then UserCharIdx.
        List<UserCharCard> mineCharList = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
		List<UserCharCard> usedList = new List<UserCharCard>();
		List<UserCharCard> noneList = new List<UserCharCard>();
		mineCharList.Sort(SortUserCharByUsed);

		for (int i = 0; i < mineCharList.Count; ++i)
		{
			CCharCardInfo cardInfo = this.GetCharCardInfoByIdx(mineCharList[i].CharIdx);
			// Removing a card's info from baseChars after its first match makes later copies of
			// that card fail the Contains check, so duplicates collapse to the best-sorted copy.
			// Cards of type CPetnerType are not taken here, and their info stays in baseChars, so
			// they appear among the placeholders.
			if (usedList.Contains(mineCharList[i]) == false && baseChars.Contains(cardInfo) == true)
			{
                if (cardInfo.Type != (int)eCharacterType.CPetnerType)
                {
                    usedList.Add(mineCharList[i]);
                    baseChars.Remove(cardInfo);
                }
			}
		}

		// Each catalogue card still left becomes a placeholder. Its UserCharIdx and Used are -1,
		// and its costume is the default one for its resource index and grade, found with a third
		// argument of 1.
		for (int i = 0; i < baseChars.Count; ++i)
        {
            UserCharCard data = new UserCharCard();
            data.CharIdx = baseChars[i].CardIdx;
            data.UserCharIdx = -1;
            data.Used = -1;
            data.CostumeIdx = CostumeData.FindDefaultFromCharResIdxnGrade(baseChars[i].ResIdx, baseChars[i].Grade, 1).CostumeIdx;
            noneList.Add(data);
        }

		usedList.Sort(SortGrade);
		noneList.Sort(SortGrade);

        List<UserCharCard>[] retVal = new List<UserCharCard>[2];
        retVal[0] = usedList;
        retVal[1] = noneList;

        return retVal;
	}
	/// <summary>
	/// Comparison for List.Sort that orders descending by Used, then Level, then UserCharIdx. For
	/// example, with equal Used, a level-5 card comes before a level-3 card, and 0 is returned only
	/// when all three are equal.
	/// </summary>
	private int SortUserCharByUsed(UserCharCard charCardA, UserCharCard charCardB)
	{
		if (charCardA.Used > charCardB.Used)
		{
			return -1;
		}
		if (charCardA.Used < charCardB.Used)
		{
			return 1;
		}

		if (charCardA.Level > charCardB.Level)
		{
			return -1;
		}
		if (charCardA.Level < charCardB.Level)
		{
			return 1;
		}

		if (charCardA.UserCharIdx > charCardB.UserCharIdx)
		{
			return -1;
		}
		if (charCardA.UserCharIdx < charCardB.UserCharIdx)
		{
			return 1;
		}
		return 0;
	}


	/// <summary>
	/// Orders by card grade descending, then CollaboIdx ascending, then ResIdx descending. For
	/// example, an SS card comes before an S card, and among equal grades a CollaboIdx of 0 comes
	/// before 2. Both card rows are looked up through the singleton, with isAll true, on every
	/// comparison.
	/// </summary>
	private int SortGrade(UserCharCard charCardInfoA, UserCharCard charCardInfoB)
	{
		CCharCardInfo infoA = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardInfoA.CharIdx, true);
		CCharCardInfo infoB = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardInfoB.CharIdx, true);
		// 등급 순
		if (infoA.Grade < infoB.Grade)
		{
			return 1;
		}
		else if (infoA.Grade > infoB.Grade)
		{
			return -1;
		}

		if (infoA.CollaboIdx < infoB.CollaboIdx)
		{
			return -1;
		}
		else if (infoA.CollaboIdx > infoB.CollaboIdx)
		{
			return 1;
		}

		if (infoA.ResIdx < infoB.ResIdx)
		{
			return 1;
		}
		else if (infoA.ResIdx > infoB.ResIdx)
		{
			return -1;
		}

		return 0;
	}
}
