/*
 * Sinks the vehicle two units on Awake and tweens its local y back to 0 over half a second,
 * setting bReady when done.
 */
using UnityEngine;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

public class CVehicle
	: MonoBehaviour
{
    public bool bReady = false;

    public void Awake()
    {
        transform.Translate(Vector3.down * 2);
        bReady = false;

        // bReady stays false until iTween calls SetReady on this object at completion.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0,
                                                "islocal", true,
                                                "time", 0.5f,
                                                "oncomplete", "SetReady",
                                                "oncompletetarget", gameObject));
    }

    public void SetReady()
    {
        bReady = true;
    }
}
