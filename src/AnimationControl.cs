/*
 * Plays one clip on the object's Animation each time the object is enabled, then removes the
 * object. OnEnable finds the Animation when none was assigned and starts Process. Process waits
 * for a non-looping clip to end, then destroys the object or hands it to Recycle, depending on
 * bOnce.
 */
using System.Collections;
using UnityEngine;

public class AnimationControl : MonoBehaviour
{
    public AnimationClip clip;

    [SerializeField]
    private Animation animation;

    public bool bOnce = true;


    // Use this for initialization
    void Start()
    {
        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }
    }

    private void OnEnable()
    {
        StopCoroutine(Process());

        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }

        if (animation != null && this.clip != null)
        {
            StartCoroutine(Process());
        }
    }

    private IEnumerator Process()
    {
        if (animation.isPlaying)
        {
            animation.Stop();
        }

        animation.Play(clip.name);

        // A looping clip skips this wait, so the object is removed right after Play starts it.
        if (clip.isLooping == false)
        {
            while (animation.IsPlaying(clip.name))
            {
                yield return null;
            }
        }

        if (bOnce)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.Recycle(0);
        }
    }
}
