/*
 * Base for item and card views in lists and popups, built on ViewController. It declares the
 * callback delegate shapes that subclasses use and holds the common inspector-wired widgets. It
 * closes itself through ViewControllerMGR when the back key is allowed.
 */
using dalmeTra.BlueMarbleM.Client.UI;

using UnityEngine;

public class UIItemDisplayInfo : ViewController
{
    public delegate void OnMethod();
    public delegate void OnMethod<T>(T index);
    public delegate void OnMethod<T, T1>(T index, T1 idx);
    public delegate void OnMethod<T, T1, T2>(T index, T1 idx1, T2 idx2);
    public delegate T OnReturnMethod<T, T1>(T1 t1);

    public UIPanel RootPanel;

    public UIPanel GradeBGPanel;
    public UISprite gradeSprite;
    public UILabel levelLabel;
    public UILabel nameLabel;
    public UILabel wearLabel;
    public UISprite wearSprite;
    public UITexture iconTexture;
    public UISprite spriteSelect;
    public UISprite gradeSpriteBg;
    public UISprite gradeSpriteLine;
    public UISprite frontGradeSpriteLine;
    public UISprite spriteNew;
    public UISprite Adventure;
    public UILabel AdventureLabel;
    public UILabel ExpLabel;
    public UILabel LimitLabel;
    public GameObject FXCollaboObj;
    public UISprite CollaboSprite;
    public GameObject FXHaveObj;

    public UIUserData uIUserData;

    public GameObject TypeObject;
    public UIEventTrigger uiEventTrigger;
    public int Index = 0;

    /// <summary>
    /// The back key closes the view only after CreateContents has enabled AllowBackKey.
    /// </summary>
    protected override void BackButton()
    {
        if (AllowBackKey)
        {
            OnClickPopUpClose();
        }
    }

    public override void CreateContents()
    {
        AllowBackKey = true;
    }

    public void OnClickPopUpClose()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }

    /// <summary>
    /// An Index of 0 or below counts as invalid; only positive indexes are valid.
    /// </summary>
    public bool IsValid
    {
        get
        {
            return this.Index > 0 ? true : false;
        }
    }
}
