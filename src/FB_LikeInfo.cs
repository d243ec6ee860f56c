/// <summary>
/// Plain data holder; CreatedTime is kept as the unparsed string.
/// </summary>
public class FB_LikeInfo
{
	/// <summary> ID </summary>
	public string Id;

	/// <summary> 이름 </summary>
	public string Name;

	/// <summary> 좋아요 눌렀던 시간. </summary>
	public string CreatedTime;
}
