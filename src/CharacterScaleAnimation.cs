/*
 * Resets the object's local scale to one once a named clip finishes. animation_start records the
 * clip, and Update polls the Animation each frame until that clip is no longer playing.
 */
using UnityEngine;

public class CharacterScaleAnimation : MonoBehaviour {

    private bool bStart = false;
    private string animationname = string.Empty;
	// Use this for initialization
	void animation_start (string _str) {
        bStart = true;
        animationname = _str;
    }

    void Update()
    {
        if (bStart)
        {
            if (gameObject.GetComponent<Animation>().IsPlaying(animationname) == false)
            {
                bStart = false;
                transform.localScale = Vector3.one;
            }
        }
    }
}
