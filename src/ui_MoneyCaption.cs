/*
 * Money caption that shows a formatted amount on a background chosen by CaptionColorType. Start
 * snaps it to the world origin at unit scale.
 */
using UnityEngine;

public class ui_MoneyCaption : MonoBehaviour
{
    public enum CaptionColorType
    {
        NONE,
        GETMONEY,
        PAYMONEY
    }

    public UISprite m_BG;
    public UILabel m_Money;
    
	void Start ()
    {
        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    public void Init(long money, CaptionColorType type)
    {
        m_Money.text = SingletonGO<GuiMGR>.Instance.numberToStr(money);

        // NONE's sprite is also the default, so any value outside the three cases keeps it.
        string bg = "back_mmoney_n";
        switch(type)
        {
            case CaptionColorType.NONE:
                bg = "back_mmoney_n";
                break;
            case CaptionColorType.GETMONEY:
                bg = "back_mmoney_up";
                break;
            case CaptionColorType.PAYMONEY:
                bg = "back_mmoney_down";
                break;
        }

        m_BG.spriteName = bg;
    }
}
