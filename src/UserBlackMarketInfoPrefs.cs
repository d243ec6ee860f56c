/*
 * Serializable list of per-user entries, each pairing a user index with one black market state
 * value.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserBlackMarketInfoPrefs
{
    public List<UserInfoPrefs> UserPrefs;
}

[System.Serializable]
public class UserInfoPrefs
{
    public long UserIdx;
    public int BlackMarketState;        // 히든 보따리 다이아 구매 상태
}
