/*
 * Dialogue-only talker entry: sets its text from the string table, shows itself, reports its
 * container size, and places itself at the given y shifted up by 80.
 */
using UnityHelper;
using UnityEngine;

public class UITalkerNormalContent : MonoBehaviour, ITalkerContent
{
    [SerializeField]
    public UIWidget container;
    [SerializeField]
    public UILabel scriptLabel;

    public void Set(UIBlueMarbleTalker.TalkerData data)
    {
        this.scriptLabel.text = SingletonGO<StrMGR>.Instance.GetString(data.DialogueStrIdx);

        gameObject.SetActive(true);
    }

    public void SetPosition(Vector2 position)
    {
        var localPos = this.transform.localPosition;
        // For example, a stack position of -60 puts this entry at y 20.
        localPos.y = position.y + 80; 
        this.transform.localPosition = localPos;
    }

    public Vector2 GetSize()
    {
        return this.container.localSize;
    }
}
