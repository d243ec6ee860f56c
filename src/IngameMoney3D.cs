/*
 * SetRecycle waits three seconds in a coroutine, then calls Recycle on this object.
 */
using System.Collections;
using UnityEngine;

public class IngameMoney3D : MonoBehaviour
{
    public void SetRecycle()
    {
        StartCoroutine(Action(3));
    }

    IEnumerator Action(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.Recycle();
    }
}
