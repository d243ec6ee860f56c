/*
 * Shows the popup for a newly obtained hero. Init looks up the hero's table rows by resource index
 * and swaps any earlier model under m_ModelRoot for a freshly loaded one on the UI layer. It fills
 * the star sprite, name and icon, then starts PopupInfo, which plays a sound and waits for
 * m_Animation to finish. m_Delay makes closing a two-step action: a click during the intro jumps
 * to the final layout, and a click after that removes the popup.
 */
using UnityEngine;
using System.Collections;

public sealed class LobbyUI_HeroGetPopup : ViewController
{
	public Transform m_ModelRoot;
	public GameObject m_FXGet;
	public Animation m_Animation;

    public UISprite m_HeroStars;

	public UILabel m_HeroName;
	public UILabel m_HeroStar;
	public UILabel m_SkillCondition;
	public UILabel m_SkillAction;
    public UILabel m_HeroLabel;
    public UITexture m_HeroIcon;

    public Transform m_ResultCharacter;
    public DG.Tweening.DOTweenAnimation m_Title;
    public DG.Tweening.DOTweenAnimation m_Info;
    public GameObject m_HeroPicture;

	/// <summary>
	/// False while the intro animation runs. It becomes true once the animation ends or is skipped,
	/// and after that the next close click removes the popup.
	/// </summary>
	bool m_Delay = false;
	
	private void Start()
    {
		// Puts the top menu two depth steps below this popup's root panel so it draws underneath
		// the popup.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	public void OnClickCloseViewController()
	{
        // First click while the intro is still running: stop the animation and tweens and show the
        // finished layout straight away.
        if(m_Delay == false)
        {
            m_Delay = true;
            m_Animation.Stop();
            m_HeroPicture.SetActive(false);
            m_Title.DOKill();
            m_Info.DOKill();

            m_FXGet.SetActive(true);
            m_ResultCharacter.gameObject.SetActive(true);
            m_ResultCharacter.localScale = Vector3.one * 70;
            m_Title.transform.localScale = Vector3.one;
            m_Info.transform.localScale = Vector3.one;
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
	}
			
	public void OnClickEquipGo()
	{}
	
	public void Init(int heroResId)
	{
        var resCharInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroResId);            
        var charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(heroResId);
        // The star-1 row is used only for its charResIdx in the icon check further down.
        var heroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroResId, 1, true);
        
		// Clears the previous model so a repeated Init does not stack models under the root.
		NGUITools.DestroyChildren(m_ModelRoot);

        string modelName = resCharInfo.Model;
        var model = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", modelName), modelName, m_ModelRoot, true);
        model.layer = LayerMask.NameToLayer("UI");

        Transform[] tr = model.GetComponentsInChildren<Transform>();
        // The layer is set on every child transform, because setting it on the root alone does not
        // change its children.
        for (int i = 0; i < tr.Length; i++) tr[i].gameObject.layer = LayerMask.NameToLayer("UI");

		m_Animation.gameObject.SetActive(true);

        m_HeroStars.spriteName = "img_heroskill_star_1";
        m_HeroLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

        var img = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.charResIdx);
        // This lookup only gates the icon; the texture name itself comes from
        // resCharInfo.ImagePrefab.
        if (img != null)
        {
            m_HeroIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon("chara_" + resCharInfo.ImagePrefab + "_info");
        }

        StartCoroutine(PopupInfo());
    }

    IEnumerator PopupInfo()
    {
        UnityHelper.MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("HERO_GET", global::SoundInfoData.SoundType.FX);

        // Polled each frame. Stopping the animation in OnClickCloseViewController also ends this
        // wait.
        yield return new WaitWhile(() => m_Animation.isPlaying);

        m_Delay = true;
    }
}
