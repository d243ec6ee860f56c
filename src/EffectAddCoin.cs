using DG.Tweening;
using UnityEngine;

/// <summary>
/// The lobby's "coins gained" effect (fx_ui_add_coin, fx_ui_add_jewel): once started it flies from
/// where it was spawned to the top menu's currency icon set as its target.
/// </summary>
public class EffectAddCoin : MonoBehaviour
{
    public float m_Delay = 0.3f;
    public float m_Duration = 0.7f;

    protected Transform m_Target;

    public void SetTarget(Transform target)
    {
        m_Target = target;
    }

    /// <summary>
    /// Starts the flight to the target; without a target the effect stays where it is.
    /// </summary>
    public void sef()
    {
        if (m_Target == null)
            return;

        transform.DOKill();
        transform.DOMove(m_Target.position, m_Duration).SetDelay(m_Delay);
    }
}
