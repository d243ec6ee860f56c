/// <summary>
/// Integer keys naming UI strings: popup titles and texts, button labels, loading messages, network
/// errors, and one character-delete string. The values run contiguously from 0 to 91 with no gaps
/// or repeats, 92 keys in all. Popups mostly come as a TITLE key directly followed by its TEXT key.
/// Because they are const, the values are compiled into every caller, so changing one needs each
/// referring assembly rebuilt.
/// </summary>
public static class ErrorMsg {
   /// <summary>
   /// Popup strings, keys 0 to 60. Each title is usually followed by its text at the next number;
   /// for example, the INVITE title is 0 and its text is 1.
   /// </summary>
   public const int KTYPE_STR_POPUP_TITLE_INVITE = 0;
   public const int KTYPE_STR_POPUP_TEXT_INVITE = 1;
   public const int KTYPE_STR_POPUP_TITLE_INVITE_LIMIT = 2;
   public const int KTYPE_STR_POPUP_TEXT_INVITE_LIMIT = 3;
   public const int KTYPE_STR_POPUP_TITLE_DICE_GIFT = 4;
   public const int KTYPE_STR_POPUP_TEXT_DICE_GIFT = 5;
   public const int KTYPE_STR_POPUP_TITLE_DICE_LIMIT = 6;
   public const int KTYPE_STR_POPUP_TEXT_DICE_LIMIT = 7;
   public const int KTYPE_STR_POPUP_TITLE_CHARACTER_NOT_ENOUGH = 8;
   public const int KTYPE_STR_POPUP_TEXT_CHARACTER_NOT_ENOUGH = 9;
   public const int KTYPE_STR_POPUP_TITLE_BUY_DICE = 10;
   public const int KTYPE_STR_POPUP_TEXT_BUY_DICE = 11;
   public const int KTYPE_STR_POPUP_TITLE_GAME_BACKOUT = 12;
   public const int KTYPE_STR_POPUP_TEXT_GAME_BACKOUT = 13;
   public const int KTYPE_STR_POPUP_TITLE_GAME_LOGOUT = 14;
   public const int KTYPE_STR_POPUP_TEXT_GAME_LOGOUT = 15;
   /// <summary>
   /// NOT_ENOUGH_MONEY has a single title at 16 but two texts, 17 and 18, for the SA and MA cases.
   /// This shifts the following title/text pairs so that BUY_MA starts at 19.
   /// </summary>
   public const int KTYPE_STR_POPUP_TITLE_NOT_ENOUGH_MONEY = 16;
   public const int KTYPE_STR_POPUP_TEXT_NOT_ENOUGH_SA = 17;
   public const int KTYPE_STR_POPUP_TEXT_NOT_ENOUGH_MA = 18;
   public const int KTYPE_STR_POPUP_TITLE_BUY_MA = 19;
   public const int KTYPE_STR_POPUP_TEXT_BUY_MA = 20;
   public const int KTYPE_STR_POPUP_TITLE_BUY_KEY = 21;
   public const int KTYPE_STR_POPUP_TEXT_BUY_KEY = 22;
   public const int KTYPE_STR_POPUP_TITLE_BUY_SA = 23;
   public const int KTYPE_STR_POPUP_TEXT_BUY_SA = 24;
   public const int KTYPE_STR_POPUP_TITLE_NOW_BUY = 25;
   public const int KTYPE_STR_POPUP_TEXT_NOW_BUY = 26;
   public const int KTYPE_STR_POPUP_TITLE_BUY_GAME_DICE = 27;
   public const int KTYPE_STR_POPUP_TEXT_BUY_GAME_DICE = 28;
   public const int KTYPE_STR_POPUP_TITLE_CHARACTER_ENCHANT = 29;
   public const int KTYPE_STR_POPUP_TEXT_CHARACTER_ENCHANT = 30;
   public const int KTYPE_STR_POPUP_TITLE_CHARACTER_MIX = 31;
   public const int KTYPE_STR_POPUP_TEXT_CHARACTER_MIX = 32;
   public const int KTYPE_STR_POPUP_TITLE_CHARACTER_BOX_NOT_ENOUGH = 33;
   public const int KTYPE_STR_POPUP_TEXT_CHARACTER_BOX_NOT_ENOUGH = 34;
   public const int KTYPE_STR_POPUP_TITLE_CHARACTER_DROP = 35;
   public const int KTYPE_STR_POPUP_TEXT_CHARACTER_DROP = 36;
   public const int KTYPE_STR_POPUP_TITLE_TREASUREBOX_BOX_NOT_ENOUGH = 37;
   public const int KTYPE_STR_POPUP_TEXT_TREASUREBOX_BOX_NOT_ENOUGH = 38;
   public const int KTYPE_STR_POPUP_TITLE_KEY_NOT_ENOUGH = 39;
   public const int KTYPE_STR_POPUP_TEXT_KEY_NOT_ENOUGH = 40;
   /// <summary>
   /// GET_TREASUREBOX has one title at 41 and two texts at 42 and 43. OPEN_TREASUREBOX at 44 has a
   /// title only, so DROP_TREASUREBOX starts its pair at 45.
   /// </summary>
   public const int KTYPE_STR_POPUP_TITLE_GET_TREASUREBOX = 41;
   public const int KTYPE_STR_POPUP_TEXT_GET_TREASUREBOX1 = 42;
   public const int KTYPE_STR_POPUP_TEXT_GET_TREASUREBOX2 = 43;
   public const int KTYPE_STR_POPUP_TITLE_OPEN_TREASUREBOX = 44;
   public const int KTYPE_STR_POPUP_TITLE_DROP_TREASUREBOX = 45;
   public const int KTYPE_STR_POPUP_TEXT_DROP_TREASUREBOX = 46;
   public const int KTYPE_STR_POPUP_TITLE_BUY_CHARACTERBALL = 47;
   public const int KTYPE_STR_POPUP_TEXT_BUY_CHARACTERBALL = 48;
   public const int KTYPE_STR_POPUP_TITLE_BUY_P_CHARACTERBALL = 49;
   public const int KTYPE_STR_POPUP_TEXT_BUY_P_CHARACTERBALL = 50;
   public const int KTYPE_STR_POPUP_TITLE_DICE_NOT_ENOUGH = 51;
   public const int KTYPE_STR_POPUP_TEXT_DICE_NOT_ENOUGH = 52;
   public const int KTYPE_STR_POPUP_TITLE_INVIATION = 53;
   public const int KTYPE_STR_POPUP_TEXT_INVIATION = 54;
   public const int KTYPE_STR_POPUP_TITLE_BUY_INVIATION = 55;
   public const int KTYPE_STR_POPUP_TEXT_BUY_INVIATION = 56;
   public const int KTYPE_STR_POPUP_TITLE_ASK_INVIATION = 57;
   public const int KTYPE_STR_POPUP_TEXT_ASK_INVIATION = 58;
   public const int KTYPE_STR_POPUP_TITLE_STAR_NOT_ENOUGH = 59;
   public const int KTYPE_STR_POPUP_TEXT_STAR_NOT_ENOUGH = 60;

   /// <summary>
   /// Button labels, keys 61 to 79, continuing directly after the last popup text at 60.
   /// </summary>
   public const int KTYPE_STR_BUTTON_SEND = 61;
   public const int KTYPE_STR_BUTTON_OK = 62;
   public const int KTYPE_STR_BUTTON_BUY = 63;
   public const int KTYPE_STR_BUTTON_GAME_BACKOUT = 64;
   public const int KTYPE_STR_BUTTON_GAME_LOGOUT = 65;
   public const int KTYPE_STR_BUTTON_GO_SHOP = 66;
   public const int KTYPE_STR_BUTTON_ENCHANT = 67;
   public const int KTYPE_STR_BUTTON_MIX = 68;
   public const int KTYPE_STR_BUTTON_SORT = 69;
   public const int KTYPE_STR_BUTTON_CHARCTER_DROP = 70;
   public const int KTYPE_STR_BUTTON_DROP = 71;
   public const int KTYPE_STR_BUTTON_BUY_SLOT = 72;
   public const int KTYPE_STR_BUTTON_STORAGE = 73;
   public const int KTYPE_STR_BUTTON_OPEN_BOX = 74;
   public const int KTYPE_STR_BUTTON_ADD_SLOT = 75;
   public const int KTYPE_STR_BUTTON_ASK_FRIEND = 76;
   public const int KTYPE_STR_BUTTON_BUY_INVIATION = 77;
   public const int KTYPE_STR_BUTTON_ASK_INVIATION = 78;
   public const int KTYPE_STR_BUTTON_BUY_STAR = 79;

   /// <summary>
   /// Seven loading messages, keys 80 to 86. Message n in the names is key 79 + n, so MESSAGE1 is
   /// 80 and MESSAGE7 is 86.
   /// </summary>
   public const int KTYPE_STR_LOADING_MESSAGE1 = 80;
   public const int KTYPE_STR_LOADING_MESSAGE2 = 81;
   public const int KTYPE_STR_LOADING_MESSAGE3 = 82;
   public const int KTYPE_STR_LOADING_MESSAGE4 = 83;
   public const int KTYPE_STR_LOADING_MESSAGE5 = 84;
   public const int KTYPE_STR_LOADING_MESSAGE6 = 85;
   public const int KTYPE_STR_LOADING_MESSAGE7 = 86;

   /// <summary>
   /// Four network error strings, keys 87 to 90. Error n is key 86 + n, so ERROR1 is 87.
   /// </summary>
   public const int KTYPE_STR_NETWORK_ERROR1 = 87;
   public const int KTYPE_STR_NETWORK_ERROR2 = 88;
   public const int KTYPE_STR_NETWORK_ERROR3 = 89;
   public const int KTYPE_STR_NETWORK_ERROR4 = 90;

   /// <summary>
   /// Highest key, 91, closing the contiguous run that starts at 0.
   /// </summary>
   public const int KTYPE_STR_CHAR_DEL = 91;


}
