using Constants;
using SendMessages;
using UI;
using UI.Control;
using UI.Item;
using UI.Pool;
using UI.Tweening;
using UI.Update;
using UnityEngine;
using UnityEngine.UI;
using Utilities;
using Global;

//user UI
//Character Slot 드래그 & 드랍 하기
public class MainUI_DragDropSurface : MonoBehaviour
{
	void Start () {
	}
	
	void Update () {
	
	}
}
