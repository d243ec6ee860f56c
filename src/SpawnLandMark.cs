/*
 * Plays left or right spawn clips and shows green or red platforms for a landmark. Callers choose
 * the side, and Start finds the Animation on the object when none was assigned.
 */
using UnityEngine;

public class SpawnLandMark : MonoBehaviour
{
    [SerializeField]
    private Animation animation;
    
    [SerializeField]
    private string spawnLeftAnimation;

    [SerializeField]
    private string spawnRightAnimation;

    [SerializeField]
    private GameObject platformGreen;

    [SerializeField]
    private GameObject platformRed;

    private void Start()
    {
        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }
    }

    public void ShowGreenPlatform()
    {
        platformGreen.SetActive(true);
    }

    public void ShowRedPlatform()
    {
        platformRed.SetActive(true);
    }

    public void LeftSpawn()
    {
        Play(spawnLeftAnimation);
    }

    public void RightSpawn()
    {
        Play(spawnRightAnimation);
    }

    private void Play(string clipName)
    {
        if (animation == null)
            return;

        // Nothing plays when the name is not a clip of the Animation, or when no Animation exists.
        var clip = animation.GetClip(clipName);
        if (clip != null)
        {
            animation.Play(clipName);
        }
    }
}
