/*
 * Top-level hero, part and reward entries, used by the replay game-end user data lists.
 */
using System;

[Serializable]
public class HeroData
{
    public int HeroIdx;
    public int Used;
}

[Serializable]
public class OpartsData
{
    public int OpartIdx;
    public int OpartLevel;
}

[Serializable]
public class RewardData
{
    public int ItemCnt;
    public int ItemIdx;
    public int ItemType;
}
