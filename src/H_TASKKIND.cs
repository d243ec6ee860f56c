/// <summary>
/// H_taskkind.
/// ミッション・実績項目
/// </summary>
public class H_TASKKIND
{
    /// <summary>
    /// Codes group by value / 1000 under integer division and subtype by the hundreds digit, and
    /// every code here ends in 1: for example, 1301 / 1000 = 1.
    /// </summary>
    public const int TYPE_COMPLETESTORYMODE = 1101;             //ストーリーモード章クリア
    public const int TYPE_COMPLETEVERSUSMODE = 1201;            //対戦モードクリア
    public const int TYPE_COMPLETETOURNAMENTMODE = 1301;        //トーナメントモードクリア
    public const int TYPE_DRAWCHARACTERS = 2101;                //キャラクター登場
    public const int TYPE_DRAWDIEPEACE = 2201;                  //ダイスカード登場
    public const int TYPE_DRAWCHANCECARD = 2301;                //チャンスカード登場
    /// <summary>
    /// The ungraded character code is 3001, and grades 1 to 5 put the star count in the hundreds
    /// digit: grade 4 gives 3000 + 4 * 100 + 1 = 3401.
    /// </summary>
    public const int TYPE_CHARACTERGET = 3001;                  //学習キャラクター取得
    public const int TYPE_1GRADECHARACTERGET = 3101;            //学習1星キャラクター取得
    public const int TYPE_2GRADECHARACTERGET = 3201;            //学習2星キャラクター取得
    public const int TYPE_3GRADECHARACTERGET = 3301;            //学習3星キャラクター取得
    public const int TYPE_4GRADECHARACTERGET = 3401;            //学習4星キャラクター取得
    public const int TYPE_5GRADECHARACTERGET = 3501;            //学習5星キャラクター取得
    public const int TYPE_DICEGET = 4001;                       //ダイスカード取得
    public const int TYPE_CHANCECARDGET = 5001;                 //チャンスカード取得
    /// <summary>
    /// Chance cards use the same grade rule on base 5000, so grade 2 is 5000 + 200 + 1 = 5201.
    /// </summary>
    public const int TYPE_1GRADECHANCECARDGET = 5101;           //1星チャンスカード取得
    public const int TYPE_2GRADECHANCECARDGET = 5201;           //2星チャンスカード取得
    public const int TYPE_3GRADECHANCECARDGET = 5301;           //3星チャンスカード取得
    public const int TYPE_4GRADECHANCECARDGET = 5401;           //4星チャンスカード取得
    public const int TYPE_5GRADECHANCECARDGET = 5501;           //5星チャンスカード取得
    public const int TYPE_GOLDGET = 6001;                       //金貨ゲット
    public const int TYPE_CHARACTERENCHANTMENT = 7101;          //学習キャラクター強化
    public const int TYPE_DICEENCHANTMENT = 7201;               //ダイスカード強化
    public const int TYPE_CHANCECARDENCHANTMENT = 7301;         //チャンスカード強化
    /// <summary>
    /// Synthesis defines hundreds digits 1 and 3 only, while the enchantment codes above use 1, 2
    /// and 3.
    /// </summary>
    public const int TYPE_CHARACTERSYNTHESIS = 8101;            //キャラクター合成
    public const int TYPE_CHANCECARDSYNTHESIS = 8301;           //チャンスカード合成
    public const int TYPE_STORYMODECLEARCHAPTERS = 9001;        //ストーリーモード章クリア数
    /// <summary>
    /// Codes from here need five digits, and value / 1000 still gives the group: 10001 is group 10
    /// and 12201 is group 12.
    /// </summary>
    public const int TYPE_AMOUNTOFPAYMENT = 10001;              //課金額
    public const int TYPE_PLAYERLEVEL = 11001;                  //プレイヤーレベル
    public const int TYPE_ONEDAYMISSIONCLEAR = 12101;           //デイリーミッションクリアポイント
    public const int TYPE_ONEWEEKLYMISSIONCLEAR = 12201;        //ウィークリーミッションクリアポイント
}
