/// <summary>
/// Kinds of oopart (their Type) that rewards never list: Relic is the enhancement-only kind
/// (H_OOPARTS_TYPE.TYPE_ENHANCE).
/// </summary>
public enum eOopartsGrade
{
    Relic = H_OOPARTS_TYPE.TYPE_ENHANCE,
}
