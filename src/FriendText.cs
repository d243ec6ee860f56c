/// <summary>
/// Ids of the friend screens' strings in the outgame UI string table (Category.OUTGAMEUI). The
/// friend list, ranking and deck-info screens show the same texts under these ids.
/// </summary>
public enum FriendText
{
    // Values no other screen shows; picked from the unused ids of the friend block (481-525).
    FRIEND_MANAGE = 484,
    FRIEND_VERIFICATION_COUNT = 485,
    DELETE_ASK = 487,
    MANAGE_DELETE_FRIEND = 488,
    INPUT_NAME = 489,

    BATCH_ONOFF = 454,          // sort by log-on state (LobbyUI_FriendList's first sort label)
    FRIEND_MATCH = 457,         // friendly match button
    FRIEND_ASK = 495,           // friend request button (btn_friend_ask)
    FRIEND_FULL_ERROR = 496,    // the friend list is full
    FRIEND_INVITE_MESSAGE = 498,// request sent to {0}
    ALREADY_FRIEND_ERROR = 500, // no request can be sent to this user
    LAST_LOGIN = 601,           // last log-in {0}
}
