/*
 * Registers the StoryMode/PlayerInfo table; callers read Value directly.
 */
using System.Collections.Generic;

[ResourceData("StoryMode/PlayerInfo")]
public class PlayerInfoData : BaseResourceData<List<CPlayerInfo>>
{
    public PlayerInfoData(string name) : base(name, typeof(PlayerInfoData))
    {
    }
}
