/*
 * Finds a child ParticleSystem and destroys its object one second after that system's start
 * lifetime.
 */
using UnityEngine;

public sealed class CEffectDestroyer : MonoBehaviour
{
	private ParticleSystem m_eff;
	private void Start()
	{
		m_eff = ComUtils.GetComponentInChildren<ParticleSystem>(this.gameObject, this.gameObject.name, false);
		if (m_eff != null)
			Destroy(m_eff.gameObject, m_eff.startLifetime + 1.0f);
	}
}
