using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The DOTween animations of an effect, played one at a time by index.
/// </summary>
public class DOTWeenControl : MonoBehaviour
{
    public List<DOTweenAnimation> m_DotweenAnimation = new List<DOTweenAnimation>();

    /// <summary>
    /// Plays the animation at index from its start over the given duration in seconds.
    /// </summary>
    public void aniPlay(int index, float duration)
    {
        if (index < 0 || index >= m_DotweenAnimation.Count || m_DotweenAnimation[index] == null)
            return;

        DOTweenAnimation ani = m_DotweenAnimation[index];
        ani.duration = duration;
        ani.DOKill();
        ani.DORestart();
    }
}
