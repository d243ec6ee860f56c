/// <summary>
/// One row of the RES_ObjectAni table: an event object spawned on a block (its resource, idle and
/// event animations, effects and the land texture it puts on the slot). HaveNext "y" means the
/// row at Idx + 1 belongs to the same event.
/// </summary>
public class CResObjectAniInfo : CInfoBase
{
    public int Idx { get; set; }
    public string HaveNext { get; set; }
    public string ObjectName { get; set; }
    public string IdleAni { get; set; }
    public string[] EventAni { get; set; }
    public string CharacterEffectName { get; set; }
    public string BlockEffectName { get; set; }
    public string TargetEffectName { get; set; }
    public string SlotMaterial { get; set; }
}
