/*
 * Serializable per-user entries pairing a user index with a list of event indexes and a list of
 * event type strings.
 */
using System.Collections.Generic;


[System.Serializable]
public class UserEventClickInfoPrefs
{
    public List<UserEventClickInfo> UserEventPrefsList;
}

[System.Serializable]
public class UserEventClickInfo
{
    public long UserIdx;
    public List<int> EvtIdxList;
    public List<string> EvtTypeList;
}
