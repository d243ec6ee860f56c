/// <summary>
/// A ScriptableObject asset, created from the editor's Create menu, holding three integer dice
/// durations with defaults of 1000, 900 and 800.
/// </summary>
[UnityEngine.CreateAssetMenu(fileName = "GameSettings", menuName = "dalmeTra/Settings/Create Game Settings", order = 1)]
public sealed class GameSettings : UnityEngine.ScriptableObject
{
    [UnityEngine.Header("주사위 기본 지속시간1")]
    public int DiceDuration1 = 1000;
    [UnityEngine.Header("주사위 기본 지속시간2")]
    public int DiceDuration2 = 900;
    [UnityEngine.Header("주사위 기본 지속시간3")]
    public int DiceDuration3 = 800;
}
