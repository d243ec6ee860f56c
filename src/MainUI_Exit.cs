using UnityEngine;

// Unity用 참조
using UnityEngine.UI;


// 종료 기능 처리 스크립트
public class MainUI_Exit : MainUIPopUp
{
	public MainUI_Exit()
	{
	}
}
