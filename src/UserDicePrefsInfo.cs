/*
 * Serializable list of per-user dice records, each holding a user index and four integer lists.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserDiceInfoPrefs
{
    public List<UserDiceInfo> UserPrefs;
}

[System.Serializable]
public class UserDiceInfo
{
    public long UserIdx;
    public List<int> DiceIdx;
    public List<int> UserDiceIdx;
    public List<int> First;
    public List<int> FXOn;
}
