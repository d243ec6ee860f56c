namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// One variant of an asset (a texture, ...) that an AssetVariant applies when its condition holds.
    /// </summary>
    public interface IVariantObject
    {
    }
}
