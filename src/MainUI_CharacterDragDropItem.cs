using UnityEngine;
using UnityEngine.UI;

	// MainUI_DragDropSurface 위에 놓였을 때는 기본 드롭 처리를 하지 않음

	public class MainUI_CharacterDragDropItem : UIDragDropItem
{
	public int _listIndex;
	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			MainUI_DragDropSurface surf = surface.GetComponent<MainUI_DragDropSurface>();
			if (surf != null)
			{
				return;
			}
		}
		base.OnDragDropRelease(surface);
	}
}
