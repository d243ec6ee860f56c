/// <summary>
/// The lobby's "gold bars gained" effect (fx_ui_add_goldbar): flies to its target as EffectAddCoin
/// does.
/// </summary>
public class EffectAddGoldbar : EffectAddCoin
{
}
