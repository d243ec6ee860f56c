/*
 * Plays the inspector-named idle clip on Start and switches to the open clip when Open is called.
 */
using UnityEngine;

public sealed class TutorialChest : MonoBehaviour {

    [SerializeField] private Animation animation = null;
    [SerializeField] private string idle = null;
    [SerializeField] private string open = null;

    void Start () {
        animation.clip = animation.GetClip(idle);
        animation.Play(idle);
    }
	
    public void Open()
    {
        animation.clip = animation.GetClip(open);
        animation.Play(open);
    }
}
