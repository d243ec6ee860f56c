/*
 * Serializable list of per-user attendance entries, each pairing a user index with a period value.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserAttendanceEventInfoPrefs
{
    public List<UserAttendanceEventInfo> UserPrefs;
}

[System.Serializable]
public class UserAttendanceEventInfo
{
    public long UserIdx;
    public int UserPeriod;
}
