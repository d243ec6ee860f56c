/// <summary>
/// H_version.
/// バージョン保持
/// </summary>
public class H_VERSION
{
    /// <summary>
    /// This is a compile-time const. Other assemblies that read it keep the value they were built
    /// with until they are rebuilt.
    /// </summary>
    public const string VER = "0.0.9a1";
}
