/// <summary>
/// Game outcome record: challenge type, win flag, entered-from-game flag, game index and guide
/// value.
/// </summary>
public class ResultGame
{
	public enum ChallengeType
	{
		Hero = 0,
		Character = 1,
		Oopart = 2,
		Collabo = 3,
	}

	public ChallengeType ThisChallengType;

	public bool IsWin;

	public bool IsEnterFromGame;

	public int ThisGameIdx;

	public int Guide;
}
