/*
 * Holds the rows of the game's configuration tables as plain records: characters, heroes, ooparts,
 * costumes, story, PvP and social stages, maps, rewards and banned words. Most records derive from
 * the empty CInfoBase and expose public get/set properties, while a few costume, shop and choice
 * records are standalone classes with public fields. The only real logic is region selection: each
 * GetOnOff returns the Thailand toggle (OnOff_TH) when the service target is Thailand and the
 * general toggle (OnOff) otherwise, and counts only values above zero as on. CPvpStageInfo applies
 * the same choice to its trophy bounds. CStageSlotInfo is the one record built from a server
 * response, through its static Clone, and its setters are private so it is read-only afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

using dalmeTra.BlueMarbleM.Client;

    /// <summary>
    /// Character card row. Its stat bonuses come as six _Min/_Max property pairs, from dice luck
    /// through takeover discount, plus a StatType array, and nothing here checks that a Min is not
    /// above its Max.
    /// </summary>
    public class CCharCardInfo : CInfoBase
    {
        public int CardIdx { get; set; }
        public int ResIdx { get; set; }
        public int Type { get; set; }
        public int Grade { get; set; }
        public int CollaboIdx { get; set; }
        public int OnOff { get; set; }
        public int OnOff_TH { get; set; }
        public int Rarity { get; set; }
        public int OpenArena { get; set; }
        public int SynthItemOne_Idx { get; set; }
        public int SynthItemOne_cnt { get; set; }
        public int SynthItemTwo_Idx { get; set; }
        public int SynthItemTwo_cnt { get; set; }
        public int CostumeIdx { get; set; }
        public int StatDiceLucky_Min { get; set; }
        public int StatDiceLucky_Max { get; set; }
        public int StatDiceControlUP_Min { get; set; }
        public int StatDiceControlUP_Max { get; set; }
        public int StatStartMoneyUP_Min { get; set; }
        public int StatStartMoneyUP_Max { get; set; }
        public int StatBuildCostDC_Min { get; set; }
        public int StatBuildCostDC_Max { get; set; }
        public int StatTollCostDC_Min { get; set; }
        public int StatTollCostDC_Max { get; set; }
        public int StatTakeOverDC_Min { get; set; }
        public int StatTakeOverDC_Max { get; set; }
        public int IllustrateUsed { get; set; }
        public int[] StatType { get; set; }

        /// <summary>
        /// Picks OnOff_TH when serviceTarget is Thailand and OnOff for every other target, and only
        /// a value above zero counts as on, so 0 and negative values both read as off. For example,
        /// OnOff = 1 and OnOff_TH = 0 gives false for Thailand and true for any other target.
        /// </summary>
        public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
        {
            // The outer ternary chooses the column; each inner ternary only turns the > 0 test
            // into a bool and could be the bare comparison with the same result.
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 ? true : false : OnOff > 0 ? true : false;
        }
    }

    /// <summary>
    /// Growth settings keyed by Grade: the level cap plus money amounts for level-up, synthesis,
    /// sale and upgrade. It has no on/off columns and no region variant.
    /// </summary>
    public class CCharGrowupInfo : CInfoBase
    {
        public int Grade { get; set; }
        public int MaxLevel { get; set; }
        public int AddExp { get; set; }
        public int AddAllow { get; set; }
        public int LvUpMoneyNum { get; set; }
        public int SynthReqMoney { get; set; }
        public int SalePrice { get; set; }
        public int SaleAllow { get; set; }
        public int UpgradeReqMoney { get; set; }
    }

    /// <summary>
    /// Level-up experience for one grade. Lv is an array property that stays null until assigned,
    /// so code that indexes it by level must check both null and Length.
    /// </summary>
    public class CCharLvUpExp : CInfoBase
    {
        public int Grade { get; set; }
        public int[] Lv { get; set; }
    }

    // 영웅카드 변수별 포인트 기본값 100Pt로 계산
    public class CStatPt : CInfoBase
    {
        // 변수
        public string StatID { get; set; }
        public int PtNumOnePer { get; set; }
        public int MaxPT { get; set; }
    }

  
    /// <summary>
    /// Hero row. It carries the same two-column region toggle as the card row, plus SetOnOffAll for
    /// writing both toggles together; Skill is an array that stays null until assigned.
    /// </summary>
    public class CCharHeroInfo : CInfoBase
    {
        public int HeroIdx { get; set; }
        public int charResIdx { get; set; }
        public int OnOff { get; set; }
        public int OnOff_TH { get; set; }
        public int Stars { get; set; }
        public int MInLv { get; set; }
        public int MaxLv { get; set; }
        public int UpgradeReqPiece { get; set; }
        public int UpgradeReqIdx { get; set; }
        public int LvUpReqPiece { get; set; }
        public int LvUpPrice { get; set; }
        public int UpgradePrice { get; set; }
        public int UpgradeOne_Idx { get; set; }
        public int UpgradeOne_cnt { get; set; }
        public int UpgradeTwo_Idx { get; set; }
        public int UpgradeTwo_cnt { get; set; }
        public int BasicSkillLv { get; set; }
        public int BasicSkill { get; set; }
        public int DiceSkillLv { get; set; }
        public int DiceSkill { get; set; }
        public int ComboLv { get; set; }
        public int ComboSkill { get; set; }
        public int HeroSkillLv { get; set; }
        public int[] Skill { get; set; }
        public int ActivatePoint { get; set; }
        public int EffectPoint { get; set; }

        /// <summary>
        /// Same column choice as the card version: Thailand reads OnOff_TH, every other target
        /// reads OnOff, and only a value above zero means on.
        /// </summary>
        public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 ? true : false : OnOff > 0 ? true : false;
        }

        /// <summary>
        /// Writes both toggles at once, so GetOnOff then answers the same for every service target.
        /// For example, SetOnOffAll(false) makes GetOnOff(Thailand) and GetOnOff for any other
        /// target both return false.
        /// </summary>
        public void SetOnOffAll(bool on)
        {
            if (on)
            {
                this.OnOff = 1;
                this.OnOff_TH = 1;
            }
            else
            {
                // Off is stored as -1 rather than 0. GetOnOff only tests > 0, so both values read
                // as off; code that checks == 0 for off would miss this case.
                this.OnOff = -1;
                this.OnOff_TH = -1;
            }
        }
    }

    public class CCharHeroHomeTownInfo : CInfoBase
    {
        public int charResIdx { get; set; }
        public int BlockIdx { get; set; }
        public int[] HeroScript { get; set; }
        public int HeroInfo { get; set; }
        public int HeroCountry { get; set; }
        public int HeroActivity { get; set; }
    }

    /// <summary>
    /// Links a hero to a group. ArisePhase is kept as a raw string and is not parsed or checked
    /// here.
    /// </summary>
    public class CNPCHeroGroup : CInfoBase
    {
        public int idx { get; set; }
        public int GroupID { get; set; }
        public string ArisePhase { get; set; }
        public int HeroIdx { get; set; }
    }

    public class CCharNpcInfo : CInfoBase
    {
        public int NPCIdx { get; set; }
        public int charResIdx { get; set; }
        public int PlayerNameStrIdx { get; set; }
    }

    /// <summary>
    /// Hero skill row. Aparam and aNumP are separate arrays, and nothing in this class ties their
    /// lengths together or guards against either being null.
    /// </summary>
    public class CCharHeroSkillInfo : CInfoBase
    {
        public int Idx { get; set; }
        public int[] Aparam { get; set; }
        public int[] aNumP { get; set; }
        public int InvokeLimit { get; set; }
        public int ConditionIdx { get; set; }
        public int ActionIdx { get; set; }
        public int ConditionStrIdx { get; set; }
        public int ActionStrIdx { get; set; }
    }


    /// <summary>
    /// Oopart row. It keeps its own Rarity, OpenArena and collaboration index like the card row,
    /// and has the same Thailand/general toggle pair read through GetOnOff.
    /// </summary>
    public class CCharOopartsInfo : CInfoBase
    {
        public int Idx { get; set; }
        public int ResIdx { get; set; }
        public int grade { get; set; }
        public int Type { get; set; }
        public int Rarity { get; set; }
        public int OpenArena { get; set; }
        public int EquipChar { get; set; }
        public int EquipGrade { get; set; }
        public int CollaboIdx { get; set; }
        public int[] Skill { get; set; }
        public int OnOff { get; set; }
        public int OnOff_TH { get; set; }
        public int Kind { get; set; }
        public int NameStrIdx { get; set; }
        public int DescStrIdx { get; set; }
        public int SynthItemOne_Idx { get; set; }
        public int SynthItemTwo_Idx { get; set; }
        public int SynthItemOne_cnt { get; set; }
        public int SynthItemTwo_cnt { get; set; }
        public int ActivatePoint { get; set; }
        public int EffectPoint { get; set; }
        public int IllustrateUsed { get; set; }


        /// <summary>
        /// Thailand reads OnOff_TH and other targets read OnOff; a value of zero or below is off
        /// for both.
        /// </summary>
        public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 ? true : false : OnOff > 0 ? true : false;
        }
    }

    public class CCharOopartsResourceInfo : CInfoBase
    {
        public int OopartsResIdx { get; set; }
        public string IconSpriteName { get; set; }
    }

    /// <summary>
    /// Oopart skill row. It holds the same kind of parameter arrays as the hero skill row, and adds
    /// the Sprob and SProbANum integers.
    /// </summary>
    public class CCharOopartsSkillInfo : CInfoBase
    {
        public int Idx { get; set; }
        public int Sprob { get; set; }
        public int SProbANum { get; set; }
        public int[] Aparam { get; set; }
        public int[] aNumP { get; set; }
        public int InvokeLmit { get; set; }
        public int ConditionIdx { get; set; }
        public int ActionIdx { get; set; }
        public int ConditionStrIdx { get; set; }
        public int ActionStrIdx { get; set; }
    }

    /// <summary>
    /// Growth limits per oopart grade. GradeID is a string, while Grade, GradeMax and MaxEnhance
    /// are integers.
    /// </summary>
    public class CCharOopartsGrowupInfo : CInfoBase
    {
        public string GradeID { get; set; }
        public int Grade { get; set; }
        public int GradeMax { get; set; }
        public int MaxEnhance { get; set; }
        public int SynthReqMoney { get; set; }
        public int SalePrice { get; set; }
    }

    /// <summary>
    /// Enhancement prices for one grade. Plus is an array that stays null until assigned.
    /// </summary>
    public class CCharOopartsEnhancePriceInfo : CInfoBase
    {
        public int Grade { get; set; }
        public int[] Plus { get; set; }
    }

    /// <summary>
    /// One integer column per material grade letter, from MatC through MatSSS, six in all, for a
    /// single oopart Grade.
    /// </summary>
    public class CCharOopartsEnhanceProbInfo : CInfoBase
    {
        public int Grade { get; set; }
        public int MatC { get; set; }
        public int MatB { get; set; }
        public int MatA { get; set; }
        public int MatS { get; set; }
        public int MatSS { get; set; }
        public int MatSSS { get; set; }
    }

    /// <summary>
    /// Resource paths for a card: Idx plus the model path and UI prefab path, as the Korean
    /// comments say.
    /// </summary>
    public class CResCharCardInfo : CInfoBase
    {
        // 인덱스
        public int Idx { get; set; }
        // 모델 에이블 파일 패스
        public string Model { get; set; }
        // UI 이미지 프리팹 파일 패스
        public string ImagePrefab { get; set; }
    }

    /// <summary>
    /// Resource record for a hero. Every field besides Idx is a string naming a model, prefab,
    /// sprite, cut scene, flag or voice asset.
    /// </summary>
    public class CResCharHeroInfo : CInfoBase
    {
        // 인덱스
        public int Idx { get; set; }
        // 모델 에이블 파일 패스
        public string Model { get; set; }
        // UI 이미지 프리팹 파일 패스
        public string ImagePrefab { get; set; }
        // 스킬 아이콘 스프라이트
        public string SkillIconSpriteName { get; set; }
        // 영웅 아이콘 스프라이트
        public string HeroIconSpriteName { get; set; }
        // 컷씬 정보
        public string CutScene { get; set; }
        // 국적 Flags res info
        public string Flag { get; set; }
        // 캐릭터 Voice
        public string VoiceGet { get; set; }
        // 캐릭터 VoiceSm
        public string VoiceSm { get; set; }
    }


    /// <summary>
    /// Skill icon per skill level. An Idx with several levels needs one record for each SkillLv.
    /// </summary>
    public class CResCharHeroSkillInfo : CInfoBase
    {
        public int Idx { get; set; }
        public int SkillLv { get; set; }
        public string SkillLvIcon { get; set; }

    }

    /// <summary>
    /// Slot layout per grade: OopartsSlot and HeroSlot are separate arrays with no length relation
    /// enforced between them.
    /// </summary>
    public class CCharSlotInfo : CInfoBase
    {
        public int Grade { get; set; }
        public int[] OopartsSlot { get; set; }
        public int[] HeroSlot { get; set; }
    }

    public class CResCharNpcInfo : CInfoBase
    {
        public int Idx { get; set; }
        public string Model { get; set; }
        public string ImagePrefab { get; set; }
    }

    /// <summary>
    /// A character loadout with four oopart slots, three hero slots and a dice, each with a level
    /// where shown. It does not derive from CInfoBase and uses public fields, so it cannot be
    /// passed where a CInfoBase is expected.
    /// </summary>
    public class CharChoiceInfo
    {
        public int Idx;
        public int CharLv;
        public int CharIdx;
        public int CharGrade;
        public int OopartsOneLv;
        public int OopartsOne;
        public int OopartsTwoLv;
        public int OopartsTwo;
        public int OopartsThreeLv;
        public int OopartsThree;
        public int OopartsFourLv;
        public int OopartsFour;
        public int HeroOne;
        public int HeroTwo;
        public int HeroThree;
        public int DiceLv;
        public int Dice;

    }



    /// <summary>
    /// Costume row. It has OnOff and OnOff_TH but, unlike the CInfoBase rows, no GetOnOff method,
    /// so callers must pick the column for the region themselves.
    /// </summary>
    public class CostumeDataInfo
    {
        public int CostumeIdx;
        public int CostumeResIdx;
        public int Type;
        public int OnOff;
        public int OnOff_TH;
        public int Grade;
        public int EquipChar;
        public int EquipGrade;
        public int EquipType;
        public int CollaboIdx;
        public int RentalD;
        public int AddStatDiceLucky_Min;
        public int AddStatDiceLucky_Max;
        public int AddStatDiceControlUP_Min;
        public int AddStatDiceControlUP_Max;
        public int AddStatStartMoneyUP_Min;
        public int AddStatStartMoneyUP_Max;
        public int AddStatBuildCostDC_Min;
        public int AddStatBuildCostDC_Max;
        public int AddStatTollCostDC_Min;
        public int AddStatTollCostDC_Max;
        public int AddStatTakeOverDC_Min;
        public int AddStatTakeOverDC_Max;
        public int PASkill;
        public int PAKind;
        public int PRSkill;
        public int PRKind;
        public int NameStrIdx;
        public int DescStrIdx;
    }

    /// <summary>
    /// Costume assets with one model path and one profile image per grade suffix, from C through
    /// SS. The class is sealed and its public string fields start out null.
    /// </summary>
    public sealed class ResCostumeDataInfo
    {
        public int CostumeResIdx;
        public string IconFileName;
        public string Model_C;
        public string Model_B;
        public string Model_A;
        public string Model_S;
        public string Model_SS;
        public string CharProfile_C;
        public string CharProfile_A;
        public string CharProfile_B;
        public string CharProfile_S;
        public string CharProfile_SS;
    }

    /// <summary>
    /// Passive skill data for a costume. Its field set matches CostumePRSkillDataInfo exactly, but
    /// the two are distinct sealed types, so neither can stand in for the other.
    /// </summary>
    public sealed class CostumePASkillDataInfo
    {
        public int Idx;
        public int Sprob;
        public int SProbANum;
        public int[] Aparam;
        public int[] aNumP;
        public int ConditionIdx;
        public int ActionIdx;
        public int ConditionStrIdx;
        public int ActionStrIdx;
        public int IsMoveSkill;
    }

    /// <summary>
    /// Twin of the type above with the same fields, kept as a separate type for the PR skill
    /// column.
    /// </summary>
    public sealed class CostumePRSkillDataInfo
    {
        public int Idx;
        public int Sprob;
        public int SProbANum;
        public int[] Aparam;
        public int[] aNumP;
        public int ConditionIdx;
        public int ActionIdx;
        public int ConditionStrIdx;
        public int ActionStrIdx;
        public int IsMoveSkill;
    }

    /// <summary>
    /// Sale settings per costume grade: price, price icon name, price type and price index.
    /// </summary>
    public sealed class CostumeGrowUpInfoDataInfo
    {
        public int Grade;
        public int SellPrice;
        public string SellPriceIcon;
        public int SellPriceType;
        public int SellPriceIdx;
    }

    /// <summary>
    /// Shop product row for costumes. Like CostumeDataInfo it stores both region toggles but has no
    /// selector method, so callers choose between OnOff and OnOff_TH themselves.
    /// </summary>
    public sealed class ShopCostumeDataInfo
    {
        public int ProductIdx;
        public int ItemType;
        public int ItemIdx;
        public int SaleType;
        public int MaxBuyCnt;
        public int ItemCnt;
        public int itembonus;
        public int OnOff;
        public int OnOff_TH;
        public int UseItemType;
        public int UseItemIdx;
        public int UseItemCnt;
        public int Discount;
        public int FinalUsetemCnt;
        public int Label;
        public int Product_Stridx;
        public int Product_Deidx;
        public int IAPIdx;
        
    }

    /// <summary>
    /// Collaboration entry with a string Id, an integer Value and an Order; it derives from
    /// nothing.
    /// </summary>
    public class CollaboDataInfo
    {
        public string Id;
        public int Value;
        public int Order;
        public string Iconspritename;
    }
    /// <summary>
    /// Win condition for a stage. It mixes table columns (the properties) with runtime progress
    /// (the two bool fields and CurCnt).
    /// </summary>
    public class CClearConditionInfo : CInfoBase
    {
        /// <summary>
        /// These flags are runtime state, not table columns, and every new instance starts with
        /// both false.
        /// </summary>
        public bool IsShowWarning = false;
        public bool IsClear = false;

        public int Index { get; set; }
        public int Type { get; set; }
        public int CondWho { get; set; }      // 승리조건 - who
        public int[] WhoParam { get; set; }    // 승리조건 - who의 상세 패러미터
        public int CondWhat { get; set; }     // 승리조건 - what
        public int[] WhatParam { get; set; }   // 승리조건 - what의 상세 패러미터
        public string UISpriteName { get; set; }  // UI로 출력시 사용할 스프라이트 이름
        public int ClearCnt { get; set; }     // 승리조건 클리어를 위한 횟수
        /// <summary>
        /// Declared long while ClearCnt is int; comparing the two widens ClearCnt to long, so a
        /// large running count does not wrap in the comparison.
        /// </summary>
        public long CurCnt { get; set; }      // 현재 달성횟수
        public int Info { get; set; }         // HudUI 문구
        public int WinTx { get; set; }        // 달성시 문구
        public int LoseTx { get; set; }	      // 패배시 문구
    }


    /// <summary>
    /// Event group row. ArisePhase is a raw string, as in CNPCHeroGroup, and EventType and
    /// EventIndex pick the event.
    /// </summary>
    public class CEventGroup : CInfoBase
    {
        public int idx { get; set; }
        public int GroupID { get; set; }
        public string ArisePhase { get; set; }
        public int EventType { get; set; }
        public int EventIndex { get; set; }
    }


    public class CBlockEventGroupInfo : CInfoBase
    {
        public int idx { get; set; }
        public int GroupID { get; set; }
        public int EventIndex { get; set; }
        public string ArisePhase { get; set; }
    }

    /// <summary>
    /// Timed action parameters. Owner, Target and Param are independent arrays, each null until
    /// assigned.
    /// </summary>
    public class CActionParamInfo : CInfoBase
    {
        public int Time { get; set; }						// 실행시간
        public int[] Owner { get; set; }						//	움직임 Owner	
        public int[] Target { get; set; }						//	Target  Hero, NPC, Block... 
        public int[] Param { get; set; }						//	패러미타 [멀티이펙트 버전] 여러개의 패러미터 실행 
    }


    /// <summary>
    /// Block event row. Aparam holds several action parameters in one array, as its Korean comment
    /// says.
    /// </summary>
    public class CBlockEventInfo : CInfoBase
    {
        public int EventIdx { get; set; }                              // 이벤트 인덱스
        public int EventType { get; set; }
        public int EventStrIdx { get; set; }
        public int EventDeStrIdx { get; set; }
        public int EventShortStrIdx { get; set; }
        public int[] Aparam { get; set; }                              // 여러개의 행동 파라미터.
    }



    /// <summary>
    /// Display resources for a block event: icon name and animation index, matched by EventIdx.
    /// </summary>
    public class CResBlockEventInfo : CInfoBase
    {
        public int EventIdx { get; set; }                              // 이벤트 인덱스
        public string EventIcon { get; set; }
        public int EventAniIdx { get; set; }
    }


    /// <summary>
    /// Adds no members; story mode settings are all the fields inherited from CGameModeInfoBase,
    /// and the separate type only lets story records be told apart from other modes.
    /// </summary>
    public class CStoryModeInfo : CGameModeInfoBase
    {
    }

    /// <summary>
    /// Also adds nothing to CGameModeInfoBase, like the mission and classic mode classes that
    /// follow it.
    /// </summary>
    public class GameControllerInfo : CGameModeInfoBase { }    /// <summary>
    /// 미션 게임 설정 정보
    /// </summary>
    public class CMissionModeInfo : CGameModeInfoBase
    {
    }

    /// <summary>
    /// 클래식 게임 설정 정보
    /// </summary>
    public class CClassicModeInfo : CGameModeInfoBase
    {
    }


    #region GoldKeyCard
    /// <summary>
    /// Adds no members to CCardInfo.
    /// </summary>
    public class CGoldKeyCardInfo : CCardInfo
    {
    }

    /// <summary>
    /// Gold key card deck. Count and ArrIdx are stored separately, and nothing here keeps Count
    /// equal to ArrIdx.Length.
    /// </summary>
    public class CGoldKeyCardDeckInfo : CInfoBase
    {
        public int Index { get; set; }    // 식별자
        public int Count { get; set; }    // 화면갯수
        public int[] ArrIdx { get; set; } // 골드키카드 인덱스
    }
    #endregion


    // 공장 객체
    public abstract class CInfoFactory
    {
    }

    // 정보 기본 객체.
    public abstract class CInfoBase
    { 
    }

    // 기본 정보
    public class CGameModeInfoBase : CInfoBase
    {
        /// <summary>
        /// The only public field among this class's settings; every other column is a property.
        /// </summary>
        public string ScriptFileName;                                               // ScriptFileName	진행 스크립트 파일, 미션, 스토리 사용
        public int CharacterEventIndex { get; set; }                         // 캐릭터InfoIdx	캐릭터Info연결 / 미션 타입정보
        public int ChapterIDX { get; set; }                                         // 챕터번호(Client에서 XXYY 의미를 기반으로 연산되어 2번째 자리 정보 빼옴
        public int StageIDX { get; set; }                                           // 스테이지 고유번호(Client에서 XXYY 의미를 기반으로 연산되어 2번째 자리 정보 빼옴)
        public int NextStageIDX { get; set; }                                       // 다음 스테이지 번호
        public int StageOrder { get; set; }                                         // 오픈 스테이지 번호
        public string StageFileName { get; set; }                                   // 스테이지 파일이름
        public int StageNameStrIdx { get; set; }                                    // 스테이지 이벤트 이름
        public int TalkerHeroIdx { get; set; }                                      // 대사하는 영웅 카드 InfoIDX
        public int MapSize { get; set; }                                            // 스테이지 맵블록 사이즈
        public int OnOff { get; set; }
        /// <summary>
        /// Thailand counterpart of OnOff, read by GetOnOff in place of OnOff when the service
        /// target is Thailand.
        /// </summary>
        public int OnOff_TH { get; set; }                                           // onOff + Thailand
        public int Aparam { get; set; }                                             // "미션 Start작동하는 Scipt Action

        //__________________________________________________________________________
        // StageAchievement.ini 참조되는 정보  각 게임모드별 개별 -> 통합
        //__________________________________________________________________________
        public int StgOpenMission { get; set; }                                     // StgOpenMission	1+01		StgInfo연결
        /// <summary>
        /// Three turn limits, one per star tier, each paired below with its own reward item index,
        /// type and count; nothing here checks that the three limits are in order.
        /// </summary>
        public int OneStarTurns { get; set; }                                       // 1StarCnt	1	1단계 달성 제한치
        public int TwoStarTurns { get; set; }                                       // 2StarCnt	2	2단계 달성 제한치
        public int ThreeStarTurns { get; set; }                                     // 3StarCnt	3	3단계 달성 제한치
        public int OneStarItemIdx { get; set; }                                     // OneStarReward1ItemIdx	3500032	1단계클리어 보상 아이템 인덱스
        public int OneStarItemType { get; set; }                                    // OneStarReward1ItemType	2	1단계클리어 보상 아이템 타입
        public int OneStarItemCnt { get; set; }                                     // OneStarReward1ItemCnt	1	1단계클리어 보상 아이템 수량
        public int TwoStarItemIdx { get; set; }                                     // TwoStarReward2ItemIdx	3500031	2단계클리어 보상 아이템 인덱스
        public int TwoStarItemType { get; set; }                                    // TwoStarReward2ItemType	1	2단계클리어 보상 아이템 타입
        public int TwoStarItemCnt { get; set; }                                     // TwoStarReward2ItemCnt	10	2단계클리어 보상 아이템 수량
        public int ThreeStarItemIdx { get; set; }                                   // ThreeStarReward2ItemIdx	3500031	3단계클리어 보상 아이템 인덱스
        public int ThreeStarItemType { get; set; }                                  // ThreeStarReward2ItemType	1	3단계클리어 보상 아이템 타입
        public int ThreeStarItemCnt { get; set; }                                   // ThreeStarReward2ItemCnt	10	3단계클리어 보상 아이템 수량

        // RewardRelay.ini
        // SecretMysTreeBoxInfo.ini
        public int ItemIdx { get; set; }                                            // 보상상자가 뽑을 아이템 인덱스
        /// <summary>
        /// ItemIdx, ItemType and ItemCnt describe a single reward item together, so all three
        /// belong to the same row.
        /// </summary>
        public int ItemType { get; set; }                                           // 보상상자가 뽑을 아이템 타입
        public int ItemCnt { get; set; }                                            // 보상상자가 뽑을 아이템 수량

        // StageStartEvent.ini / stgaeinfo.ini 참조 Stage 진행중에 필요한 정보들.
        //__________________________________________________________________________
        // WinTx_설명문	1701
        // TipTx_팁텍스트	1702
        public int WinTx{ get; set; }                                               // WinTx_설명문
        public int TipTx{ get; set; }                                               // TipTx_팁텍스트

        // TitleStarLVInfo.ini 참조
        //__________________________________________________________________________
        public int StageLV { get; set; }
        /// <summary>
        /// A single trophy range with no Thailand variant, unlike CPvpStageInfo, which has
        /// TrophyMin_TH/TrophyMax_TH and selector methods.
        /// </summary>
        public int TrophyMin { get; set; }
        public int TrophyMax { get; set; }

        //스토리 미션 스테이지
        public string MapFileName { get; set; }                                    // 단일 스테이지 할당된 파일이름

        //스토리 미션 StageName.ini
        public int NameStrIdx { get; set; }                                         // 스테이지 번호
        /// <summary>
        /// Kept as a string, so a stage number with a leading zero keeps its digits as stored.
        /// </summary>
        public string TxtStgName { get; set; }                                       // 세번째 자리 Stage번호 (00 ~ 15)

        //스토리 미션 StageDetail__.ini
        public int DescDetailStrIdx { get; set; }                                   // 본문 텍스트

        /// <summary>
        /// Thailand reads OnOff_TH and every other target reads OnOff; the mode subclasses above
        /// inherit this method unchanged.
        /// </summary>
        public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 ? true : false : OnOff > 0 ? true : false;
        }
    }


    /// <summary>
    /// Story chapter row, with its own region toggle pair and the mission index that opens next.
    /// </summary>
    public class CStoryChapterInfo : CInfoBase
    {
        public int ChapterIDX { get; set; }                                         // 챕터번호
        public int ChapterOrder { get; set; }                                       // 챕터오픈 순서
        public int OnOff { get; set; }
        public int OnOff_TH { get; set; }
        public int Aparam { get; set; }

        public int OpenMission { get; set; }                                        // StoptOpen_다음미션오픈

        // StoryList.ini / StoryChapterInfo.ini 참조
        public int ResChapterIdxs { get; set; }                                     // ResChapterIdxs_챕터리소스인덱스
        //스토리 미션 챕터
        public int ChapterNameStrIdx { get; set; }                                  // ChapterNameStrIdx_챕터텍스트
        //스토리 미션 스테이지
        public int OpenMissionIDX { get; set; }                                     // OpenMissionIDX_다음미션 인덱스

        /// <summary>
        /// Same rule as the stage version: the chosen column must be above zero for the chapter to
        /// count as on.
        /// </summary>
        public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 ? true : false : OnOff > 0 ? true : false;
        }
    }

    /// <summary>
    /// Chapter artwork as On/Off sprite name pairs for the book background and hero image, plus a
    /// single StageBookOn.
    /// </summary>
    public class CStoryChapterResourceInfo : CInfoBase
    {
        public int ResIdx { get; set; }
        public string BookBgOn { get; set; }
        public string BookBgOff { get; set; }
        public string HeroImageOn { get; set; }
        public string HeroImageOff { get; set; }
        public string StageBookOn { get; set; }
    }

    /// <summary>
    /// Bonus for a winning streak: the gold ratio and extra mystery key reward, matched by Idx and
    /// WinCnt.
    /// </summary>
    public class CSuccessiveWinGoldInfo : CInfoBase
    {
        public int Idx { get; set; }                                                // 연승횟수
        public int WinCnt { get; set; }                                             // Plus중복 획득/사용
        public int GoldRatio { get; set; }                                          // 획득골드 배유
        public int MysteryKeyBonus { get; set; }                                    // 미스터리키 추가 보상
    }

    /// <summary>
    /// PvP chapter row, keyed by a string ChapterID, with order and text indices.
    /// </summary>
    public class CPvpChaperInfo : CInfoBase
    {
        public string ChapterID { get; set; }
        public int ChapterOrder { get; set; }
        public int NameStrIdx { get; set; }
        public int DescDetailStrIdx { get; set; }
    }

    /// <summary>
    /// PvP stage row. Trophy bounds, like the on/off toggle, have a separate Thailand column, and
    /// the accessors below pick the column by service target.
    /// </summary>
    public class CPvpStageInfo : CInfoBase
    {
        public string ChapterID { get; set; }                                       // ChapterID	11000110
        public int ChapterIdx { get; set; }                                         // 챕터 배열 인덱스
        public int StageIDX { get; set; }                                     // 스테이지 고유번호(Client에서 XXYY 의미를 기반으로 연산되어 2번째 자리 정보 빼옴)
        public int StageLV { get; set; }                                            // 스테이지 레벨
        public int TrophyMin { get; set; }
        public int TrophyMax { get; set; }
        public int TrophyMin_TH { get; set; }
        public int TrophyMax_TH { get; set; }

        public string StageFileName { get; set; }                                   // 스테이지 파일이름(1, 2, 3 단위의 STAGE 기준)
        public int MinPlayers { get; set; }                                         // 최소인원제해제
        public int MaxPlayers { get; set; }                                         // 최대인원제해제
        public int MapSize { get; set; }                                            // 스테이지 맵블록 사이즈
        public int BasicGold { get; set; }                                          // 스테이지 획득 골드량
        public int WinGold { get; set; }
        public int MysteryKey { get; set; }										    // 스테이지 획득 미스터키
        public int OnOff { get; set; }
        public int OnOff_TH { get; set; }                                           // onOff + Thailand

        public int NameStrIdx { get; set; }                                         // 스테이지 번호번호
        public int DescDetailStrIdx { get; set; }                                   // 본문 텍스트

        public bool GetOnOff(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? OnOff_TH > 0 ? true : false : OnOff > 0 ? true : false;
        }

        /// <summary>
        /// Thailand reads TrophyMin_TH and other targets read TrophyMin; unlike GetOnOff, the raw
        /// number is returned without any &gt; 0 test. For example, TrophyMin = 100 and
        /// TrophyMin_TH = 80 gives 80 for Thailand and 100 elsewhere.
        /// </summary>
        public int GetTrophyMin(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? TrophyMin_TH : TrophyMin;
        }

        /// <summary>
        /// Mirrors GetTrophyMin for the upper bound. Pass the same target to both accessors, or the
        /// range can mix a Thailand bound with a general one.
        /// </summary>
        public int GetTrophyMax(AppSettings.eServiceTarget serviceTarget)
        {
            return serviceTarget == AppSettings.eServiceTarget.Thailand ? TrophyMax_TH : TrophyMax;
        }
    }

    /// <summary>
    /// Map per PvP stage. Its region variants are plain _TH properties with no selector method
    /// here, so callers choose between StageFileName, MapSize, UseDay and MapGuideFileName and
    /// their _TH twins.
    /// </summary>
    public class CPvpStageMapInfo : CInfoBase
    {
        public int StageMapIdx { get; set; }                                        // index
        public int StageIDX { get; set; }                                           // 스테이지 고유번호
        public int StageLV { get; set; }                                            // 스테이지 레벨
        public int MapType{ get; set; }

        public string StageFileName { get; set; }                                   // 스테이지 파일이름(1, 2, 3 단위의 STAGE 기준)
        public string StageFileName_TH { get; set; }
        public int MapSize { get; set; }                                            // 스테이지 맵블록 사이즈
        public int MapSize_TH { get; set; }

        /// <summary>
        /// Lists of days that default to null, not to an empty list, until assigned.
        /// </summary>
        public System.Collections.Generic.List<int> UseDay { get; set; }
        public System.Collections.Generic.List<int> UseDay_TH { get; set; }

        public string MapGuideFileName { get; set; }
        public string MapGuideFileName_TH { get; set; }
    }

    public class CPvpStageResInfo : CInfoBase
    {
        public string ChapterID { get; set; }                                       // ChapterID	11000110
        public int StageIDX { get; set; }                                           // 스테이지 고유번호
        public string MapFileName { get; set; }                                    // 단일 스테이지 할당된 파일이름
        public string ReplayMapFileName { get; set; }                               // 결과 보기 리플레이 파일
        public string TxtStgName { get; set; }									   // 세번째 자리 Stage번호 (00 ~ 15)							
        public string MapGuideFileName { get; set; }
    }

    /// <summary>
    /// PvP map rotation entry; RotationOrder sets its place in the rotation and MapIdx links it to
    /// map resources.
    /// </summary>
    public class CPvpMapInfo : CInfoBase
    {
        public int idx { get; set; }                                                // 식별자
        public int MapIdx { get; set; }                                             // 927	7
        public string StageFileName { get; set; }                                   // 7_Ver01
        public int MapSize { get; set; }                                            // 27
        public string MapGuideFileName { get; set; }
        public int RotationOrder { get; set; }                                      // 10

        public int MapNameStrIdx { get; set; }
        public int MapDetailStrIdx { get; set; }
    }

    /// <summary>
    /// File names for a PvP map, matched to CPvpMapInfo by MapIdx: stage, replay and lobby map
    /// files plus the stage number text.
    /// </summary>
    public class CPvpMapResInfo : CInfoBase
    {
        public int MapIdx { get; set; }                                             // 927	7
        public string MapFileName { get; set; }                                    // 단일 스테이지 할당된 파일이름
        public string TxtStgName { get; set; }                                      // 세번째 자리 Stage번호 (00 ~ 15)	
        public string ReplayMapFileName { get; set; }                               // 결과 보기 리플레이 파일
        public string LobbyMapFileName { get; set; }
    }

    /// <summary>
    /// One candidate item in a reward chest. ItemProb is its chance, and UnlockTimeM is stored as a
    /// bare integer here.
    /// </summary>
    public class CPvpWinRewardChestInfo : CInfoBase
    {
        public string ChapterID { get; set; }                                       // PvP공용 : 11000101 : PvP Rush 
        public int StageIDX { get; set; }                                           // 고유번호 (1,2,3,1,1)
        public string RewadChestItem { get; set; }                                 // 그룹 은신처 | 크리스탈 상자 | 마법의 금화

        // 보상 그룹에서 한개 선택하중복확률
        public int ItemIdx { get; set; }                                            // 출력결과 &&획득시 아이템빈도
        public int ItemType { get; set; }                                           // TitleInfo.ini 참조
        public int ItemProb { get; set; }                                           // 선택 아이템 중복완성

        public int UnlockTimeM { get; set; }
    }

    /// <summary>
    /// Social stage row, like the PvP stage but with no toggles, trophies or rewards.
    /// </summary>
    public class CSocialStageInfo : CInfoBase
    {
        public string ChapterID { get; set; }                                       // PvP공용 : 11000101 : PvP Rush 
        public int StageIDX { get; set; }                                           // 스테이지 고유번호(Client에서 XXYY 의미를 기반으로 연산되어 2번째 자리 정보 빼옴)
        public int StageLV { get; set; }                                            // 스테이지 레벨

        public string StageFileName { get; set; }                                   // 스테이지 파일이름(1, 2, 3 단위의 STAGE 기준)
        public int MinPlayers { get; set; }                                         // 최소인원제해제
        public int MaxPlayers { get; set; }                                         // 최대인원제해제
        public int MapSize { get; set; }                                            // 스테이지 맵블록 사이즈

        public int NameStrIdx { get; set; }                                         // 스테이지 번호
        public int DescDetailStrIdx { get; set; }                                   // 본문 텍스트
    }


    /// <summary>
    /// Social stage files, matched by ChapterID and SocialStageIDX.
    /// </summary>
    public class CSocialStageResInfo : CInfoBase
    {
        public string ChapterID { get; set; }                                       // ChapterID	11000110
        public int SocialStageIDX { get; set; }                                     // 스테이지 고유번호(Client에서 XXYY 의미를 기반으로 연산되어 2번째 자리 정보 빼옴)
        public string MapFileName { get; set; }                                    // 단일 스테이지 할당된 파일이름
        public string TxtStgName { get; set; }                                      // 세번째 자리 Stage번호 (00 ~ 15)	
    }

    /// <summary>
    /// Social map rotation entry with player limits and map size.
    /// </summary>
    public class CSocialMapInfo : CInfoBase
    {
        public int idx { get; set; }                                                // 식별자
        public int MapIdx { get; set; }                                             // 927	7
        public string StageFileName { get; set; }                                   // 스테이지 파일이름(1, 2, 3 단위의 STAGE 기준)
        public int MinPlayers { get; set; }                                         // 최소인원제해제
        public int MaxPlayers { get; set; }                                         // 최대인원제해제
        public int MapSize { get; set; }                                            // 스테이지 맵블록 사이즈
        public int RotationOrder { get; set; }                                      // 10

        public int NameStrIdx { get; set; }
        public int DescDetailStrIdx { get; set; }
    }

    /// <summary>
    /// Social map file names, matched by MapIdx.
    /// </summary>
    public class CSocialMapResInfo : CInfoBase
    {
        public int MapIdx { get; set; }
        public string ReplayMapFileName { get; set; }                     // 결과적용 리플레이
        public string MapFileName { get; set; }                              // 단일 스테이지 할당된 파일이름
        public string TxtStgName { get; set; }									// 세번째 자리 Stage번호 (00 ~ 15)							
    }


    /// <summary>
    /// Marked [Serializable] so that serializers such as Unity's handle its public fields. Rewards
    /// is a list that stays null until assigned or deserialized, and MinRank to MaxRank gives the
    /// rank band it covers.
    /// </summary>
    [System.Serializable()]
    public class CSeasonRewardDataInfo : CInfoBase
    {
        public int MinRank;
        public int MaxRank;
        public List<RewardsInfo> Rewards;

        /// <summary>
        /// The nested type also needs [Serializable], or Unity would not serialize the elements of
        /// the Rewards list.
        /// </summary>
        [System.Serializable()]
        public class RewardsInfo
        {
            public int ItemType;
            public int ItemIdx;
            public int ItemCnt;
            public string ItemIcon;
        }
    }

    /// <summary>
    /// One banned-word entry. BannedWords is a single string field per Idx.
    /// </summary>
    [System.Serializable()]
    public class BannedWordsDataInfo : CInfoBase
    {
        public int Idx;
        public string BannedWords;
    }


    /// <summary>
    /// Board slot state for a stage. The setters are private, so only members of this class, in
    /// practice Clone, can fill the values, and other code can only read them.
    /// </summary>
    public class CStageSlotInfo : CInfoBase
    {
        public int SlotIndex { get; private set; }
        public int BlockIdx { get; private set; }
        public int ColorIdx { get; private set; }
        public int Owner { get; private set; }
        public int BuildLevel { get; private set; }

        /// <summary>
        /// Builds a new record from a server MapData by copying five integer values. Owner goes
        /// through an (int) cast, so it is stored as a number. Because ints are copied by value,
        /// later changes to mapData do not reach the returned record.
        /// </summary>
        public static CStageSlotInfo Clone(ResponseReadyToGo.MapData mapData)
        {
            return new CStageSlotInfo() 
            {
                SlotIndex = mapData.SlotIndex,
                BlockIdx = mapData.BlockIdx,
                ColorIdx = mapData.ColorIdx,
                Owner = (int)mapData.Owner,
                BuildLevel = mapData.BuildLevel,
            };
        }
    }
