/*
 * Serializable list of per-user entries, each holding a user index and a list of integers.
 */
using System.Collections.Generic;


[System.Serializable]
public class UserCostumeNew
{
    public List<UserCostumeNewInfo> UserEventPrefsList;
}

[System.Serializable]
public class UserCostumeNewInfo
{
    public long UserIdx;
    public List<int> NewList;
}
