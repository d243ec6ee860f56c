using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Effects that a character's animation events turn on (children of the character, by name).
/// SkipEvent makes the events do nothing, for a character shown still in a result or a board
/// marker; TurnOffAll hides every effect turned on so far.
/// </summary>
public class EffectSpawnByAnimation : MonoBehaviour
{
    public bool SkipEvent { get; set; }

    private readonly List<GameObject> m_Spawned = new List<GameObject>();

    /// <summary>
    /// Animation event: shows the child effect of that name.
    /// </summary>
    public void SpawnEffect(string effectName)
    {
        if (SkipEvent)
            return;

        Transform effect = ComUtils.GetTransformInChildren(gameObject, effectName);
        if (effect == null)
            return;

        effect.gameObject.SetActive(true);
        if (!m_Spawned.Contains(effect.gameObject))
            m_Spawned.Add(effect.gameObject);
    }

    public void TurnOffAll()
    {
        foreach (GameObject effect in m_Spawned)
        {
            if (effect != null)
                effect.SetActive(false);
        }
        m_Spawned.Clear();
    }
}
