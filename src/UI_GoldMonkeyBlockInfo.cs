/*
 * Fills a three-row info panel for a block. Each row's title and description come from localized
 * format strings, and the row matching the block's current build level turns yellow while the
 * others stay white.
 */
using UnityEngine;


public sealed class UI_GoldMonkeyBlockInfo : MonoBehaviour
{

    /// <summary>
    /// Each array needs at least two labels: index 0 holds the title and index 1 the description.
    /// </summary>
    [SerializeField]
    private UILabel[] label1; // 1단계
    [SerializeField]
    private UILabel[] label2; // 2단계    
    [SerializeField]
    private UILabel[] label3; // 3 단계

    private void SetColor(UILabel label, Color color)
    {
        label.color = color;
    }

    private void SetTitle(UILabel label, int level)
    {
        string title = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 234), level);
        label.text = title;
    }

    private void SetDescription(UILabel label, int tollUp)
    {
        string text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 235), tollUp);
        label.text = text;
    }

    /// <summary>
    /// Resets every row to white first so an earlier highlight never lingers. A level outside 1 to
    /// 3 leaves all rows white.
    /// </summary>
    private void ApplyColor(int level)
    {
        SetColor(label1[0], Color.white);
        SetColor(label1[1], Color.white);
        SetColor(label2[0], Color.white);
        SetColor(label2[1], Color.white);
        SetColor(label3[0], Color.white);
        SetColor(label3[1], Color.white);
        switch (level)
        {
            case 1:
                SetColor(label1[0], Color.yellow);
                SetColor(label1[1], Color.yellow);

                break;
            case 2:
                SetColor(label2[0], Color.yellow);
                SetColor(label2[1], Color.yellow);

                break;
            case 3:
                SetColor(label3[0], Color.yellow);
                SetColor(label3[1], Color.yellow);

                break;
        }
    }

    private void ApplyText()
    {
        SetTitle(label1[0], 1);
        SetTitle(label2[0], 2);
        SetTitle(label3[0], 3);
        // The tollUp values double per step: 2, 4 and 8 for levels 1, 2 and 3.
        SetDescription(label1[1], 2);
        SetDescription(label2[1], 4);
        SetDescription(label3[1], 8);
    }

    public void Set(CBlock block)
    {
        ApplyColor((int)block.CurBuildLevel);
        ApplyText();
    }
}
