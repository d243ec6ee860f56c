/*
 * Popup offering a pass card when a player lands on a toll block. Init blocks UI input, replays
 * the open animation and fills the sprites and cost labels; OnCompleteOpenTween re-enables input
 * and the back key. OK, cancel, back and auto-play each shrink the popup, then send the toll
 * action for the block's slot and return the object to the pool. m_bClosing keeps a second press
 * from sending again.
 */
using UnityEngine;
using DG.Tweening;

public class GameUI_FreePassCard : GameUIPopupWithAuto
{
    const string CARDNAME_FREEPASS = "img_passcard_freepass";
    const string CARDNAME_DEFAULTPASS = "img_passcard_normal";


    public GameObject Obj_Panel;
    public UISprite cardName;
    public UISprite cardImg;
   
    public UILabel originCost;
    public UILabel dcCost;

    public UILabel infoTxt;
    public DOTweenAnimation startAni;

    private CBlock m_Land;
    private CPlayer m_Player;
    private bool m_bClosing;
    


    public void Init(CBlock _land, CPlayer _p, int goldKey, int moneyForPay, int afterMoney)
    {
        // Input stays blocked until OnCompleteOpenTween runs, so nothing can be pressed during the
        // opening animation.
        UICamera.ignoreAllEvents = true;

        gameObject.SetActive(true);
        this.m_Land = _land;
        this.m_Player = _p;
        this.m_bClosing = false;

        this.transform.SetLocalScale(Vector3.one);
        startAni.DORestart(false);

        var card = SingletonGO<CardMGR>.Instance.GetCardFromDeck(goldKey);

        // goldKey 10006 selects the free-pass sprite, a fixed string instead of the reduced cost,
        // and string 166 instead of 167.
        var bFreePass = goldKey == 10006;
        cardName.spriteName = bFreePass ? CARDNAME_FREEPASS : CARDNAME_DEFAULTPASS;
        cardImg.spriteName = card.GetSpriteIconName();

        originCost.text = SingletonGO<GuiMGR>.Instance.numberToStr(moneyForPay);
        dcCost.text = bFreePass? SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 165) : SingletonGO<GuiMGR>.Instance.numberToStr(afterMoney); 

        string txt = bFreePass ? SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 166) : SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 167);
        infoTxt.text = txt;
    }

    public void OnCompleteOpenTween()
    {
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
    }

    protected override void OnPlayAuto()
    {
        this.OnCancelClick();
    }

    public void OnOkClick()
    {
        if (m_bClosing) return;
        m_bClosing = true;
        // The packet and the pool recycle run only when the 0.2s shrink completes. m_bClosing
        // blocks a second click in that window from sending twice.
        Tween tw = this.transform.DOScale(0, 0.2f);
        tw.SetEase(Ease.Linear);
        tw.OnComplete(() =>
        {
            PacketSend.PayTollFeeAction(this.m_Land.GetSlotId(),2);
            InGamePoolManager.Recycle(this.gameObject);
        });
        
    }

    public void OnCancelClick()
    {
        if (m_bClosing) return;
        m_bClosing = true;
        Tween tw = this.transform.DOScale(0, 0.2f);
        tw.SetEase(Ease.Linear);
        tw.OnComplete(() =>
        {
            // Cancel sends action value 0, where OK sends 2. Auto-play and the back key both route
            // here.
            PacketSend.PayTollFeeAction(this.m_Land.GetSlotId(), 0);
            InGamePoolManager.Recycle(this.gameObject);
        });
    }

    protected override void BackButton()
    {
        this.OnCancelClick();

    }
}
