/*
 * Moves a tutorial vehicle across board blocks and tracks the block it stands on. SetBlock places
 * it on a block with the block's rotation. Move starts MoveAction, which scales the vehicle to 1.3
 * and then handles each waypoint target in turn. For each, it faces the target, tweens linearly
 * over the target's Duration, sets AboveBlock, fires OnStep and holds while Wait stays true. At
 * the end it sets AboveBlock to LastBlock and invokes OnComplete.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public sealed class TutorialVehicle : MonoBehaviour
{
    [SerializeField]
    private Animation animation = null;

    [SerializeField]
    private string idle;

    public TutorialBlock AboveBlock { get; private set; }

    void Start()
    {
        animation.Play(idle);
    }

    public void SetBlock(TutorialBlock block)
    {
        AboveBlock = block;

        transform.position = block.transform.position;
        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.Euler(block.GetEulerAngle());
    }

    public void Move(WayPoint wayPoint)
    {
        animation.Play(idle);
        StartCoroutine(MoveAction(wayPoint));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    IEnumerator MoveAction(WayPoint wayPoint)
    {
        Debug.LogWarning("WayPoint ==> " + wayPoint.Targets.Count);

        // With no targets, the vehicle does not move and OnComplete is not invoked.
        if (wayPoint.Targets.Count > 0)
        {
            int index = 0;
            // Move tweens are tagged with this instance's id, so a new move kills a tagged move
            // tween that is still running.
            if (DOTween.IsTweening(GetInstanceID()))
            {
                DOTween.Kill(GetInstanceID());
            }

            transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);

            while (true)
            {
                if (index >= wayPoint.Targets.Count)
                {
                    break;
                }

                var info = wayPoint.Targets[index];
                var targetBlock = info.Block;

                Vector3 target = targetBlock.GetPosition();
                var direction = target - transform.position;

                transform.LookAt(target);

                bool finished = false;
                transform.DOLocalMove(target, wayPoint.Targets[index].Duration).SetTarget(GetInstanceID()).SetEase(Ease.Linear).OnComplete(() =>
                {
                    finished = true;
                });

                while (!finished)
                {
                    yield return null;
                }

                index++;
                AboveBlock = targetBlock;
                wayPoint.OnStep?.Invoke(info);

                // Wait is checked every frame, so the vehicle holds at this block while Wait stays
                // true.
                while (info.Wait)
                {
                    yield return null;
                }
            }

            AboveBlock = wayPoint.LastBlock;
            wayPoint.OnComplete?.Invoke();
        }
    }
}
