using UnityEngine;

/// <summary>
/// A label whose text is put in step by step, one step each time the animation beside it ends a
/// loop (LoadingDiceAniState calls AniExitCallback on the state's exit), e.g. "Loading", "Loading.",
/// "Loading..".
/// </summary>
public class EffectLabelDelayInput : MonoBehaviour
{
    [SerializeField] UILabel label = null;
    [SerializeField] string[] texts = null;

    int index = 0;

    public void AniExitCallback()
    {
        if (label == null || texts == null || texts.Length == 0)
        {
            return;
        }

        label.text = texts[index];
        index = (index + 1) % texts.Length;
    }
}
