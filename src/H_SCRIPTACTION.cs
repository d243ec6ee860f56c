/// <summary>
/// Defines 17 script action codes numbered 0 to 16 without gaps, so the next free value is 17, and
/// being const they are compiled into every caller.
/// </summary>
public class H_SCRIPTACTION
{
    public const int STARTDIALOG = 0;

    public const int NEXTDIALOG = 1;

    public const int CLOSEDIALOG = 2;

    public const int LOADPREFAB = 3;

    public const int UNLOADPREFAB = 4;

    public const int FADEIN = 5;

    public const int FADEOUT = 6;

    public const int SETTALKER = 7;

    public const int SETTALKERBYUSER = 8;

    public const int SETDIALOG = 9;

    public const int SETFACE = 10;

    public const int SETDICEVALUE = 11;

    public const int SETDESTBYLANDPROPERTY = 12;

    public const int INCRSCRIPTDEPTH = 13;

    public const int SETFOCUS = 14;

    public const int SETINFOPANEL = 15;

    public const int SAVEDATA = 16;
}
