/// <summary>
/// Numbers three dialog string files 0 to 2 in FileNames' order; MAX_STR, 3, is their count.
/// </summary>
public class StrEx
{
	public const int TxDialogID = (0);
	public const int TxDialogTutorial = (TxDialogID + 1);
	public const int TxDialogChapter_1 = (TxDialogTutorial + 1);
	public static readonly string[] FileNames = { "TxDialogID", "TxDialogTutorial", "TxDialogChapter_1" };
	
	public const int MAX_STR = (TxDialogChapter_1+1);
}
