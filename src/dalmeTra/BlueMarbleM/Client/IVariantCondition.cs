namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// The condition under which an AssetVariant picks one of its variants (the key of its map).
    /// </summary>
    public interface IVariantCondition
    {
        bool Equal(IVariantCondition condition);
    }
}
