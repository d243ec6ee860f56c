namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Who an action acts for or on (CActionBase.OwnerActorType / TargetActorType). ActionMGR
    /// resolves a missing owner or target from it: the game itself (no turn object), a player, or
    /// a block of the board.
    /// </summary>
    public enum ActorType
    {
        None,
        Game,
        PlayerActive,
        PlayerOppAnyBody,
        PlayerAll,
        PlayerWithIndex,
        BlockActivePlayerOn,
        BlockByCityIndex,
        BlockByProperty,
        BlockRandom,
        BlockByRandomCity,
        BlockByRandomAndNotEmptyCity,
        BlockByRandomAndEmptyCity,
    }
}
