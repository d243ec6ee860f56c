using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the inspector references for one achievement row. This component has no logic.
/// </summary>
public sealed class MainUI_AchievementElement : MonoBehaviour {
	public UIButton ButtonShortcut;
	public UIButton ButtonReward;

	public Transform TrShortcut;
	public Transform TrReward;
	public Transform TrSuccess;

	public UISprite SprRewardIcon;
	public UILabel LabelRewardAmount;

	public UILabel LabelDetail;
	public UILabel LabelProgress;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
