/*
 * Base popup with Yes, No and OK buttons, each backed by an event. A button with a subscriber runs
 * that subscriber and then closes the popup through onClickClose. A button without one goes to
 * GuiMGR's hideMainUIPopup instead, except Yes, which does nothing.
 */
using UnityEngine;

public class MainUIPopUp : MonoBehaviour {
    public delegate void OnClickButton( );
    public event OnClickButton evClickOk;
    public event OnClickButton evClickYes;
    public event OnClickButton evClickNo;

    /// <summary>
    /// Without a Yes subscriber the click is ignored and the popup stays open.
    /// </summary>
    public void onClickYes( ) {
        if( evClickYes != null ) {
            evClickYes( );

            // The handler runs before the popup is destroyed.
            onClickClose();
        }
    }

    public void onClickNo( ) {
        if( evClickNo != null ) {
            evClickNo( );

            onClickClose();
        }
        else {
            SingletonGO<GuiMGR>.Instance.hideMainUIPopup();
        }
    }

    public void onClickConfirm( ) {
        if( evClickOk != null ) {
            evClickOk( );
            
            onClickClose();
        }
        else {
            SingletonGO<GuiMGR>.Instance.hideMainUIPopup();
        }
    }

    /// <summary>
    /// Empty by default; the two overridable handlers below hide the popup through GuiMGR.
    /// </summary>
    public virtual void onClickPopupYes( ) {
    }

    //no일 때 호출되는 함수.
    public virtual void onClickPopupNo( ) {
        SingletonGO<GuiMGR>.Instance.hideMainUIPopup();
    }

    //confirm일 때 호출되는 함수.
    public virtual void onClickPopupConfirm( ) {
        SingletonGO<GuiMGR>.Instance.hideMainUIPopup();
    }

    /// <summary>
    /// Subclasses can override this to change how a handled button closes the popup; the default
    /// destroys this popup's own GameObject.
    /// </summary>
    public virtual void onClickClose( ) {
        // 팝업 끄기.
        Destroy( gameObject );
    }
}
