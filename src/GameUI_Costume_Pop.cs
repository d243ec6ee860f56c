/*
 * Fills a costume popup with an icon, a name and two lines of condition and action text. IsDestroy
 * lets the owner check whether the stored destroy time has passed.
 */
using UnityEngine;

public sealed class GameUI_Costume_Pop : MonoBehaviour
{
    public UITexture m_Icon;
    public UISprite m_Sprite;
    public UILabel m_CostumeName;
    public UILabel m_Detail;
    public UISprite m_GradeFrame;
    public UISprite m_GradeBG;
    public float m_DestroyTime = 0f;
    public bool m_IsAniDown = true;

    public void Init(int grade, string iconName, string costumeName, string condition, string action, bool isAniDown)
    {
        m_IsAniDown = isAniDown;
        if (!string.IsNullOrEmpty(iconName))
        {
            m_Icon.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(iconName);
        }
        else
        {
            // With no icon name, a blank 2x2 texture is used instead of a bundle lookup.
            m_Icon.mainTexture = new Texture2D(2, 2);
        }
        m_CostumeName.text = costumeName;
        m_Detail.text = string.Format("{0}\n{1}", condition, action);
        m_GradeFrame.spriteName = "img_item_bg";
        m_GradeBG.spriteName = "img_item_frame";
    }

    public bool IsDestroy()
    {
        // With the default m_DestroyTime of 0, this is true as soon as game time is past 0.
        return m_DestroyTime < Time.time;
    }

}
