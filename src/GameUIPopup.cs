/*
 * Base popup with empty, overridable Yes and Confirm click handlers.
 */
using UnityEngine;

public class GameUIPopup : MonoBehaviour
{
	public virtual void onClickPopupYes(){}
	public virtual void onClickPopupConfirm(){}
}
