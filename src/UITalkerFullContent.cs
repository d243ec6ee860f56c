/*
 * Talker entry with a name, dialogue text and icon, filled from a talker data row through the
 * string table and shown on Set. SetPosition changes only the y coordinate. GetSize reports the
 * container widget's size, which the stacking panel uses to place the next entry.
 */
using System;
using System.Text;
using UnityHelper;
using UnityEngine;

public class UITalkerFullContent : MonoBehaviour, ITalkerContent
{
    [SerializeField]
    public UIWidget container;
    [SerializeField]
    public UI2DSprite iconSprite;
    [SerializeField]
    public UILabel nameLabel;
    [SerializeField]
    public UILabel scriptLabel;

    public void Set(UIBlueMarbleTalker.TalkerData data)
    {
        this.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(data.TalkerNameStrIdx);
        this.scriptLabel.text = SingletonGO<StrMGR>.Instance.GetString(data.DialogueStrIdx);
        this.SetIcon(data.Talker_Icon);

        gameObject.SetActive(true);
    }

    private void SetIcon(string assetName)
    {
        // Skips the load when the shown sprite's name already equals the given asset name.
        if (iconSprite.sprite2D != null && iconSprite.sprite2D.name.Equals(assetName))
        {
            return;
        }

        var builder = new StringBuilder();
        builder.AppendFormat("Icon/{0}_n", assetName);
        var sprite = ResourceManager.Load<Sprite>(builder.ToString());
        // A missing resource keeps the previous icon.
        if (sprite != null)
        {
            this.iconSprite.sprite2D = sprite;
        }
    }

    public void SetPosition(Vector2 position)
    {
        var localPos = transform.localPosition;
        localPos.y = position.y;
        transform.localPosition = localPos;
    }

    public Vector2 GetSize()
    {
        return container.localSize;
    }
}
