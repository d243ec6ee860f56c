/// <summary>
/// Uses the base stage's layout selection without adding anything.
/// </summary>
public class StoryStage : BaseStage
{
}
