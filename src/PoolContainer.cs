using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the pooled objects (IPoolObject) of one pool of PoolManager: instead of being destroyed,
/// a recycled object is put under the container's transform, switched off and kept until the pool
/// spawns it again.
/// </summary>
public class PoolContainer : MonoBehaviour
{
	private readonly Stack<IPoolObject> recycled = new Stack<IPoolObject>();

	public void Recycle(IPoolObject poolObject)
	{
		if (poolObject == null || poolObject.PoolTransform == null) {
			return;
		}

		poolObject.PoolContainer = this;
		poolObject.PoolTransform.gameObject.SetActive(false);
		poolObject.PoolTransform.SetParent(transform, false);
		if (recycled.Contains(poolObject) == false) {
			recycled.Push(poolObject);
		}
	}

	/// <summary>
	/// A recycled object to use again, or null when none is left (objects destroyed meanwhile are
	/// skipped).
	/// </summary>
	public IPoolObject Take()
	{
		while (recycled.Count > 0) {
			IPoolObject poolObject = recycled.Pop();
			if (poolObject as Object != null && poolObject.PoolTransform != null) {
				return poolObject;
			}
		}
		return null;
	}
}
