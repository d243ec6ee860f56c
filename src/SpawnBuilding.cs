/*
 * Plays a left or right spawn clip on the object's Animation, picked from the block's corner.
 */
using UnityEngine;

public sealed class SpawnBuilding : MonoBehaviour
{
    [SerializeField]
    private Animation animation;

    [SerializeField]
    private string spawnLeftAnimation;

    [SerializeField]
    private string spawnRightAnimation;

    private void Start()
    {
        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }
    }

    public void SpawnAnimation(CBlock block)
    {
        if (block == null)
            return;

        // Corners 0 and 2 use the right clip; every other corner uses the left.
        if (block.m_CornerIndex == 0 || block.m_CornerIndex == 2)
        {
            RightSpawn();
        }
        else
        {
            LeftSpawn();
        }
    }

    private void LeftSpawn()
    {
        Play(spawnLeftAnimation);
    }

    private void RightSpawn()
    {
        Play(spawnRightAnimation);
    }

    private void Play(string clipName)
    {
        if (animation == null)
            return;

        // A clip name missing from the Animation is ignored instead of played.
        var clip = animation.GetClip(clipName);
        if (clip != null)
        {
            animation.Play(clipName);
        }
    }
}
