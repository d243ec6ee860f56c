/*
 * Item display that adds only an array of grade sprites.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;

public class UIHeroSkillGrowDisplayInfo : UIItemDisplayInfo
{
    public UISprite[] GradeSpriteArray;
}
