namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Extra behaviour attached to a plot (LandBlockComponent); CBlock keeps one per type.
    /// </summary>
    public interface ILandBlockComponent
    {
        void Initialize();

        LandBlockComponent.eType ComponentType { get; }
    }
}
