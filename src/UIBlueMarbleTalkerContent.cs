/*
 * Stacks talker entries vertically inside one panel, drawing from two pools of pre-placed content
 * objects. SetTalker takes the first inactive object from the pool chosen by the entry's icon
 * flag. It fills that object, places it at lastPosition, then moves lastPosition down by the
 * object's height so the next entry sits below it. An entry with the icon flag set first hides
 * both pools and resets the position, starting a new stack from the top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityHelper;
using UnityEngine;

public sealed class UIBlueMarbleTalkerContent : MonoBehaviour
{
    [SerializeField]
    private List<UITalkerFullContent> fullContents;
    [SerializeField]
    private List<UITalkerNormalContent> normalContents;
    private ITalkerContent activeContent;
    private Vector2 lastPosition = Vector2.zero;

    private void SetActive(IList list, bool value)
    {
        for (var i = 0; i < list.Count; ++i)
        {
            // Items that are not MonoBehaviours are skipped, since only those carry a GameObject
            // to toggle.
            if (list[i] is MonoBehaviour)
            {
                var item = list[i] as MonoBehaviour;
                item.gameObject.SetActive(value);
            }
        }
    }

    private void Start()
    {
        // Start clears the pools only if SetTalker has not already run, so content placed before
        // Start stays visible.
        if (this.activeContent == null)
        {
            Reset();
        }
    }

    private void Reset()
    {
        this.SetActive(this.fullContents, false);
        this.SetActive(this.normalContents, false);
        this.lastPosition = Vector2.zero;
    }

    private UITalkerNormalContent GetNormalContent()
    {
        UITalkerNormalContent target = null;
        // An active object is already in use, so the first inactive one is taken; the result is
        // null when every item is active.
        for (var i = 0; i < this.normalContents.Count; ++i)
        {
            if (!this.normalContents[i].gameObject.activeSelf)
            {
                target = this.normalContents[i];
                break;
            }
        }
        return target;
    }

    private UITalkerFullContent GetFullContent()
    {
        UITalkerFullContent target = null;
        for (var i = 0; i < this.fullContents.Count; ++i)
        {
            if (!this.fullContents[i].gameObject.activeSelf)
            {
                target = this.fullContents[i];
                break;
            }
        }
        return target;
    }

    public void SetTalker(UIBlueMarbleTalker.TalkerData data)
    {
        ITalkerContent content = null;

        if (data.IconNameOnOff == (int)TalkIconNameType.Use)
        {
            Reset();
            content = this.GetFullContent();
        }
        else
        {
            content = this.GetNormalContent();
        }

        content.Set(data);
        content.SetPosition(this.lastPosition);

        var size = content.GetSize();
        // For example, a 60-high entry placed at y 0 moves the next entry to y -60.
        this.lastPosition.y -= size.y;

        this.activeContent = content;

        gameObject.SetActive(true);
    }
}
