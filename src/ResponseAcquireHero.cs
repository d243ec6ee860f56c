/*
 * Plain field holder for a hero acquisition response.
 */
#region Using Directives

#endregion

public class ResponseAcquireHero
{
	public int AddType;
	public int HeroIdx;
	public int HeroLevel;
	public int LandId;
	public long UserId;
	public int State;
}
