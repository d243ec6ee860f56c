using UnityEngine;
using UnityEngine.UI;

//user UI
//Character Slot 드래그 & 드랍 하기
public class MainUI_DragDropSurface : MonoBehaviour
{
	void Start () {
	}
	
	void Update () {
	
	}
}
