/*
 * Shows the toll that an owned block charges the current player, as a label hovering over the
 * block. NotifyToActivate hides the widget when there is no block or no owner. Otherwise it hides
 * all four labels, writes the formatted toll into Money10T, places Caption10T after it and shifts
 * every label left by half the measured width to centre the group. Update destroys the widget once
 * Owner is null and otherwise re-projects the block's position each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class UI_LandTollInfo : MonoBehaviour
{
    public CBlock Owner;
    public UISprite TrBG;
    public UISprite[] Digits;
    public UISprite Icon;
    public UILabel Caption10T;
    public UILabel CaptionB;
    public UILabel Money10T;
    public UILabel MoneyB;

    void Start()
    {
        NotifyToActivate();
    }

    public void NotifyToActivate()
    {
        if (Owner == null)
        {
            gameObject.SetActive(false);
            return;
        }

        CPlayer owner = Owner.Owner;

        if (owner == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        List<UILabel> listUILabels = new List<UILabel>()
        {
            Caption10T, CaptionB, Money10T, MoneyB
        };

        foreach(UILabel i in listUILabels)
        {
            if (i == null)
                continue;

            i.gameObject.SetActive(false);
        }

        // The toll comes from the owning block, evaluated for the player whose turn it is.
        long toll = Owner.GetTollFee(GameController.Instance.CurrentPlayer);

        float SumOfWidth = 0f;

        SetTransformXCoord(Money10T.transform, SumOfWidth);
        SumOfWidth += SetLabel(Money10T, SingletonGO<GuiMGR>.Instance.numberToStr(toll));

        SetTransformXCoord(Caption10T.transform, SumOfWidth);

        UIPanel panel = null;
        foreach (UILabel i in listUILabels)
        {
            if (i == null)
                continue;

            if (panel == null)
            {
                panel = i.panel;
            }
            
            // With a measured width of 120, Money10T moves from 0 to -60 and Caption10T from 120
            // to 60, which centres the text on the widget.
            SetTransformXCoord(i.transform, i.transform.localPosition.x - SumOfWidth / 2f);
        }
    }

    void Update()
    {
        if (Owner == null)
        {
            Object.Destroy(this.gameObject);
            return;
        }

        Camera uiCamera = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        // Uses viewport coordinates (0 to 1) rather than pixels, then maps them through the UI
        // camera into its world space.
        Vector2 monitorPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToViewportPoint(this.Owner.gameObject.transform.position);
        Vector3 scrPos = uiCamera.ViewportToWorldPoint(monitorPos);

        transform.parent = uiCamera.transform;
        transform.localScale = Vector3.one;
        transform.position = scrPos;
    }

    private void SetTransformXCoord(Transform _tr, float _x)
    {
        if (_tr == null)
            return;

        _tr.localPosition = new Vector3(_x, _tr.localPosition.y, _tr.localPosition.z);
    }

    private float SetLabel(UILabel _label, string _text)
    {
        if (_label == null)
            return 0f;

        _label.gameObject.SetActive(true);
        _label.text = _text;
        // Loads this label's settings into NGUIText so the width measured next uses its font and
        // size.
        _label.UpdateNGUIText();

        return NGUIText.CalculatePrintedSize(_text).x;
    }
}
