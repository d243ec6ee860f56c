/// <summary>
/// Stage settings row (SlotData/..._setting; also what the start-of-game packet's settings give,
/// see ResponseReadyToGo.GetSettingInfo): board, islands, space trip, turns, win conditions.
/// </summary>
public class CSettingInfo : CInfoBase
{
    public string GameMode { get; set; }               // 모드
    public int ChapterNum { get; set; }                // 챕터 번호
    public int StageNum { get; set; }                  // 스테이지 번호
    public string MapFileName { get; set; }            // 사용되는 맵의 파일 이름
    public int MapSize { get; set; }                   // 보드/지도 크기
    public string RES_MapBG { get; set; }              // 사용되는 보드맵 파일명
    public string SoundBGMId { get; set; }
    public int CenterImg { get; set; }                 // 센터 이미지
    public int Island_Turns { get; set; }              // 무인도 : 대기 턴수
    public int Island_EscapeCost { get; set; }         // 무인도 : 탈출비용
    public int SpaceTrip_Cost { get; set; }            // 우주여행 비용
    public int StartMoney { get; set; }
    public int StartPoint_GetMoney { get; set; }       // 스탑포인트 황금 지급 비율
    public int EventGroupID { get; set; }              // 이벤트 그룹ID
    public int GoldKey_GroupID { get; set; }           // 황금열쇠 그룹ID
    public int NPCHeroGroupID { get; set; }
    public int[] MultiTransport_Order { get; set; }
    public int[] PhaseTurns { get; set; }              // 점령 페이즈
    public int[] OpenOrdered_LockBlocks { get; set; }
    public int LimitOfTurns { get; set; }
    public int UseDouble { get; set; }
    public int UseLineColor { get; set; }
    public int UseTourMonopoly { get; set; }           // 투어모노폴리 사용여부
    public int[] WinConditions { get; set; }           // 스테이지 클리어 조건
    public int CapitalType { get; set; }
    public int BuildingStyle { get; set; }
    public int BuildMaxLevel { get; set; }
    public int TakeoverType { get; set; }
    public int LoanMoneyAfterBankrupt { get; set; }
    public int EncounterAi_Type { get; set; }
    public int EncounterAi_Param { get; set; }
}
