/*
 * Lets a pooled object hand itself back to the container it came from; with no container assigned,
 * PoolRecycle does nothing.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour, IPoolObject {
	public virtual PoolContainer PoolContainer { get; set; }
	public virtual Transform PoolTransform { get { return transform; } }

	public void PoolRecycle() {
		if (PoolContainer != null) {
			PoolContainer.Recycle (this);
		}
	}
}
