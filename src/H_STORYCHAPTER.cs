/// <summary>
/// H_storychapter.
/// 物語モードのチャプター定義
/// </summary>
public class H_STORYCHAPTER
{
    /// <summary>
    /// Chapter values 101 to 104 lie far below the stage values, so no chapter ID equals any stage
    /// ID.
    /// </summary>
    public const int CHAPTER_COLUMBUS = 101;    //コロンブス
    public const int CHAPTER_NAPOLEON = 102;    //ナポレオン
    public const int CHAPTER_LINCOLN = 103;     //リンカーン
    public const int CHAPTER_CLEOPATRA = 104;   //クレオパトラ
    /// <summary>
    /// Each stage ID is chapter number times 10000 plus stage number, with stages 1 to 5: STG3_2 is
    /// 3 * 10000 + 2 = 30002.
    /// </summary>
    public const int STG1_1 = 10001;
    public const int STG1_2 = 10002;
    public const int STG1_3 = 10003;
    public const int STG1_4 = 10004;
    public const int STG1_5 = 10005;
    public const int STG2_1 = 20001;
    public const int STG2_2 = 20002;
    public const int STG2_3 = 20003;
    public const int STG2_4 = 20004;
    public const int STG2_5 = 20005;
    public const int STG3_1 = 30001;
    public const int STG3_2 = 30002;
    public const int STG3_3 = 30003;
    public const int STG3_4 = 30004;
    public const int STG3_5 = 30005;
    public const int STG4_1 = 40001;
    public const int STG4_2 = 40002;
    public const int STG4_3 = 40003;
    public const int STG4_4 = 40004;
    public const int STG4_5 = 40005;
}
