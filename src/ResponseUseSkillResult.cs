using System;

/// <summary>
/// Skill use result; Type 0 chosen, 1 applied, 2 failed.
/// </summary>
public sealed class ResponseUseSkillResult
{
	public long UserId;
	public int HeroIdx;
	public int HeroLevel;
    public int Type; // 0:결정 1:적용 2:실패
}
