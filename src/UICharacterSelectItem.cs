/*
 * Holds the widget references for one character entry on a selection screen; clicking it hands the
 * entry's preview character to UIPreviewCharacter.Select.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class UICharacterSelectItem : MonoBehaviour
{
	public GameObject StatObject;
	public UIToggle Toggle;
	public Transform SelectPanelRootTransform;
	public UITexture CharacterTexture;
	public UISprite SelectCharGradeSprite;
	public UILabel SelectCharNameLabel;
	public List<UILabel> StatNameList;
	public List<UILabel> StatNumList;
	public List<UILabel> MaxStatNumList;
	public List<UISlider> StatSlideList;
	public List<UISlider> MaxStatSlideList;
	public UILabel CharacterDescLabel;
	public UITexture SelectWholeBodyCharacterTexture;
	public List<GameObject> RootStatList;
	public UIGrid uIGrid;

	[HideInInspector]
	public UIPreviewCharacter TargetChar;

	public void OnClickChar()
	{
		UIPreviewCharacter.Select(this.TargetChar);
	}
}
