/*
 * Mission list item that adds mission type, text, reward icon, progress slider and completion
 * widgets to the shared item display base, with no logic of its own.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;

public class UIMissionDisplayInfo : UIItemDisplayInfo
{
    [Space]
    [Header("MissionDisplayInfo")]
    public UITexture MissionType;
    public UILabel MissionInfo;
    public UISprite ItemGradeChar;
    public UITexture ItemIconChar;
    public UILabel MissionAttainment;
    public UISlider MissionSlider;
    public UIUserData UIData;
    public UISprite GetCompleteSprite;
    public UILabel GetCompleteLabel;

    public UIEventTrigger onEventTrigger;
}
