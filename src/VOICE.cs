/// <summary>
/// Voice ids kept as plain int constants. They run without gaps from 1 to 83, so each value names
/// one line. The five modes take 1 to 5. After them come the turn, number, board-event, emoticon
/// and per-character lines.
/// </summary>
public class VOICE
{
	// 보이스 인덱스. 엑셀에 들어갈 인덱스 직접 입력.
	#region 모드 타입.

	public const int VERSUS_MODE = 1;
	public const int STORY_MODE = 2;
	public const int CHALLENGE_MODE = 3;
	public const int EXPLORE_MODE = 4;
	public const int SOCIAL_MODE = 5;

	#endregion

	#region 보이스 패치 시 추가.

	/// <summary>
	/// Four turn lines take 6 to 9, in order from FIRST to FOURTH.
	/// </summary>
	public const int FIRST_TURN = 6;
	public const int SECOND_TURN = 7;
	public const int THIRD_TURN = 8;
	public const int FOURTH_TURN = 9;
	/// <summary>
	/// DOUBLE and its two numbered variants take 10 to 12.
	/// </summary>
	public const int DOUBLE = 10;
	public const int DOUBLE_2 = 11;
	public const int DOUBLE_3 = 12;
	/// <summary>
	/// The number words ONE to EIGHTEEN run from 13 to 30, so each constant is its number plus 12:
	/// TWELVE is 12 + 12 = 24.
	/// </summary>
	public const int ONE = 13;
	public const int TWO = 14;
	public const int THREE = 15;
	public const int FOUR = 16;
	public const int FIVE = 17;
	public const int SIX = 18;
	public const int SEVEN = 19;
	public const int EIGHT = 20;
	public const int NINE = 21;
	public const int TEN = 22;
	public const int ELEVEN = 23;
	public const int TWELVE = 24;
	public const int THIRTEEN = 25;
	public const int FOURTEEN = 26;
	public const int FIFTEEN = 27;
	public const int SIXTEEN = 28;
	public const int SEVENTEEN = 29;
	public const int EIGHTEEN = 30;
	/// <summary>
	/// The board-event lines from CITY_TAKEOVER to LAST_PHASE fill 31 to 49 without gaps.
	/// </summary>
	public const int CITY_TAKEOVER = 31;
	public const int SALARY_GET = 32;
	public const int MYTURNPOP = 33;
	public const int TOURSITE_WARNING = 34;
	public const int TOURSITE_CHANCE = 35;
	public const int LANDMARK_BUILD = 36;
	public const int LANDMARK_COMPLETE = 37;
	public const int DESERTISLAND_ESCAPE = 38;
	public const int DESERTISLAND_ESCAPE_FAIL = 39;
	public const int ISLAND_ARRIVE = 40;
	public const int SPACE_ARRIVE = 41;
	public const int BANKRUPTCY1 = 42;
	public const int HISTORIC_SITE = 43;
	public const int START_POINT = 44;
	public const int COLOR_WARNING = 45;
	public const int COLOR_CHANCE = 46;
	public const int GOLDEN_KEY = 47;
	public const int MIDDLE_PHASE = 48;
	public const int LAST_PHASE = 49;
	/// <summary>
	/// Six emoticon lines take 50 to 55.
	/// </summary>
	public const int EMOTICON_HI = 50;
	public const int EMOTICON_FIGHTING = 51;
	public const int EMOTICON_VEXING = 52;
	public const int EMOTICON_TEARS = 53;
	public const int EMOTICON_AGGRO = 54;
	public const int EMOTICON_SPEED = 55;
	/// <summary>
	/// Fourteen characters have two ids each, from 56 to 83. _GET takes the even id and _SM the odd
	/// one after it, so NAPOLEON is 56 and 57 and TERESA is 82 and 83.
	/// </summary>
	public const int NAPOLEON_GET = 56;
	public const int NAPOLEON_SM = 57;
	public const int NOVEL_GET = 58;
	public const int NOVEL_SM = 59;
	public const int LINCOLN_GET = 60;
	public const int LINCOLN_SM = 61;
	public const int MOZART_GET = 62;
	public const int MOZART_SM = 63;
	public const int WILHELMTELL_GET = 64;
	public const int WIHELMTELL_SM = 65;
	public const int CAESAR_GET = 66;
	public const int CAESAR_SM = 67;
	public const int EINSTEIN_GET = 68;
	public const int EINSTEIN_SM = 69;
	public const int ANDERSEN_GET = 70;
	public const int ANDERSEN_SM = 71;
	public const int LEESUNSIN_GET = 72;
	public const int LEESUNSIN_SM = 73;
	public const int SHIHUANG_GET = 74;
	public const int SHIHUANG_SM = 75;
	public const int COLUMBUS_GET = 76;
	public const int COLUMBUS_SM = 77;
	public const int ELIZABETH_GET = 78;
	public const int ELIZABETH_SM = 79;
	public const int CLEOPATRA_GET = 80;
	public const int CLEOPATRA_SM = 81;
	public const int TERESA_GET = 82;
	public const int TERESA_SM = 83;

	#endregion

}
