/// <summary>
/// String.
/// 文字列保持
/// </summary>
public class Str
{
    /// <summary>
    /// Each Tx constant is an index into FileNames below, so FileNames[TxBlock] is "TxBlock"; both
    /// lists must keep the same order, or an index names the wrong file.
    /// </summary>
    public const int TxCommon = 0;					// 共通テキスト
    public const int TxBlock = 1;					// ブロックテキスト
    public const int TxEvents = 2;					// イベントテキスト
    public const int TxGoldkey = 3;					// 祝福の鍵テキスト
    /// <summary>
    /// Indices run without gaps from 0, which FileNames relies on because an array has no holes:
    /// index 4 is the fifth name, "TxPvpChapter".
    /// </summary>
    public const int TxPvpChapter = 4;				// 対戦モード章テキスト
    public const int TxPvpStage = 5;				// 対戦モードステージ章テキスト
    public const int TxStoryChapter = 6;			// ストーリーモード章テキスト
    public const int TxStoryStage = 7;				// ストーリーモードステージ章テキスト
    public const int TxChar = 8;					// キャラ合成テキスト
    public const int TxOoparts = 9;					// オーパーツテキスト
    public const int TxSkillCondition = 10;			// スキル条件テキスト
    public const int TxSkillAction = 11;			// スキル効果テキスト
    public const int TxDice = 12;					// ダイス説明テキスト
    public const int TxEventPop = 13;				// ランダムイベントテキスト
    public const int TxIngameUI = 14;				// インゲームUIテキスト
    public const int TxOutgameUI = 15;				// アウトゲームUIテキスト
    public const int TxMission = 16;				// ミッションテキスト
    public const int TxItem = 17;					// アイテム説明テキスト
    public const int TxAdventure = 18;				// おでかけパートテキスト
    public const int TxProduct = 19;				// 商品説明テキスト(課金)
    public const int TxStartItem = 20;				// 無料スタートアイテムテキスト
    /// <summary>
    /// TxMission_Work at 21 is separate from TxMission at 16, and each has its own index and its
    /// own FileNames entry.
    /// </summary>
    public const int TxMission_Work = 21;			// 作業用ミッションテキスト
    public const int TxChallenge = 22;				// 挑戦テキスト
    public const int TxTutorial = 23;				// チュートリアルテキスト
    public const int TxStoryScript = 24;			// ストーリー章スクリプトテキスト
    public const int TxQuest = 25;					// クエストテキスト
    public const int TxTip = 26;					// TIPSテキスト
    public const int TxSkillActionShort = 27;		// 途中参加中のスキル効果簡易テキスト
    public const int TxGuide = 28;					// 遊び方テキスト
    /// <summary>
    /// A new table takes the next free index at the end, so adding one means raising MAX_STR and
    /// appending its name at the same position in FileNames.
    /// </summary>
    public const int TxOutgameUI_2 = 29;			// アウトゲームUIテキスト2（追加分）
    public const int TxDiceSkillAction = 30;		// ダイス効果簡易テキスト
    public const int TxChat = 31;					// チャットテキスト
    public const int TxCountry = 32;				// 国テキスト
    public const int TxCostume = 33;				//コスチューム名
    /// <summary>
    /// MAX_STR is one past the last index, 33, and equals the 34 entries of FileNames, so a loop
    /// from 0 while below MAX_STR visits every table once and stays inside the array.
    /// </summary>
    public const int MAX_STR = 34;					// 文字列テキスト総数

    //ロード用ファイル名配列(個々のcsvのファイル名を入れます)
    public static readonly string[] FileNames = {
        "TxCommon",
        "TxBlock",
        "TxEvents",
        "TxGoldkey",
        "TxPvpChapter",
        "TxPvpStage",
        "TxStoryChapter",
        "TxStoryStage",
        "TxChar",
        "TxOoparts",
        "TxSkillCondition",
        "TxSkillAction",
        "TxDice",
        "TxEventPop",
        "TxIngameUI",
        "TxOutgameUI",
        "TxMission",
        "TxItem",
        "TxAdventure",
        "TxProduct",
        "TxStartItem",
        "TxMission_Work",
        "TxChallenge",
        "TxTutorial",
        "TxStoryScript",
        "TxQuest",
        "TxTip",
        "TxSkillActionShort",
        "TxGuide",
        "TxOutgameUI_2",
        "TxDiceSkillAction",
        "TxChat",
        "TxCountry",
        "TxCostume"
    };

}
