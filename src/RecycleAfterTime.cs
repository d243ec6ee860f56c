/*
 * Recycles its object through the pool, or deactivates it when it has no pool component, once
 * m_Timeout seconds pass after each enable.
 */
using UnityEngine;

public sealed class RecycleAfterTime : MonoBehaviour {
	[SerializeField]
	float m_Timeout = 1.0f;
	float m_EndTime = 0.0f;

	void	OnEnable() {
		m_EndTime = Time.time + m_Timeout;
	}

	void LateUpdate () {
		// Checked every frame; for example, enabled at time 5.0 with the default 1.0 timeout, it
		// recycles on the first frame at or after 6.0.
		if (Time.time >= m_EndTime) {
			OnRecycle ();
		}
	}

	void	OnRecycle() {
		IPoolObject pool = GetComponent<IPoolObject> ();
		if (pool != null) {
			pool.PoolRecycle ();
		} else {
			gameObject.SetActive (false);
		}
	}

}
