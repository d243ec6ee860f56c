/// <summary>
/// A named data resource that loads, resets, takes JSON and reports whether it is loaded.
/// </summary>
public interface IResourceData
{
    void Load();
    void Reset();
    void SetData(string name, string json);
    bool IsLoaded();
    string GetName();
}
