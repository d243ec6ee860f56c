/*
 * A user's hero and NPC hero lists, with entries sharing the turn-start hero type.
 */
using System.Collections.Generic;

public class ResponseHeroesInfo
{
	public long UserId;
	public List<ResponseTurnStartAction.HeroData> Heros;
	public List<ResponseTurnStartAction.HeroData> NpcHeros;
}
