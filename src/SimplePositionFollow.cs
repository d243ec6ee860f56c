using UnityEngine;

/// <summary>
/// Keeps this object at the position of a target (a player's piece), frame after frame; it does
/// not take the target's rotation.
/// </summary>
public class SimplePositionFollow : MonoBehaviour
{
    private Transform m_Target;

    public void Init(GameObject target)
    {
        m_Target = (target != null) ? target.transform : null;
        LateUpdate();
    }

    private void LateUpdate()
    {
        if (m_Target != null)
        {
            transform.position = m_Target.position;
        }
    }
}
