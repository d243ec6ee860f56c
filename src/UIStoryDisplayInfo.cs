/*
 * Holds the scene references for a story stage panel: the book cover, chapter toggles, star
 * sprites, win condition and tip labels, and three reward slots. Each slot has a star, a
 * condition, an icon, a name, a count and a completion stamp with a background. SetMaterial picks
 * the book cover material by name and sets the decoration line width for languages other than
 * Korean. SetSEF runs from the inspector context menu and fills most of the single fields by
 * finding children by name.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public sealed class UIStoryDisplayInfo : UIItemDisplayInfo
{
    public UIEventTrigger eventTrigger;
    public GameObject bookMark;
    public Animation moveObj;

    //Stage info
    public UITexture herotexture;

    public UIToggle[] chapters;
    public UIEventTrigger[] chaptersTrigger;

    public SkinnedMeshRenderer bookcovermesh;
    /// <summary>
    /// These are the candidate cover materials; SetMaterial matches its argument against their
    /// asset names.
    /// </summary>
    public Material[] bookcovermaterialarray;

    //font change
    public UIFont m_FontGray;

    //bottomUI
    public UISprite[] ConditionStars;

    public UISprite[] Chapter1Stars;
    public UISprite[] Chapter2Stars;
    public UISprite[] Chapter3Stars;
    public UISprite[] Chapter4Stars;
    public UISprite[] Chapter5Stars;

    public AudioSourceControl AudioSourceController;

    public UILabel StageNum;

    public UILabel WinCondition;
    public UILabel Tip;

    /// <summary>
    /// This is the first of three reward slots with the same layout; SetSEF finds each slot's parts
    /// by names ending in 1, 2 and 3.
    /// </summary>
    public UISprite SpriteStar1;
    public UILabel GetCondition1;
    public UITexture RewardIcon1;
    public UILabel RewardName1;
    public UILabel RewardCnt1;
    public UISprite complete_stampA;
    public UISprite complete_bgA;

    public UISprite SpriteStar2;
    public UILabel GetCondition2;
    public UITexture RewardIcon2;
    public UILabel RewardName2;
    public UILabel RewardCnt2;
    public UISprite complete_stampB;
    public UISprite complete_bgB;

    public UISprite SpriteStar3;
    public UILabel GetCondition3;
    public UITexture RewardIcon3;
    public UILabel RewardName3;
    public UILabel RewardCnt3;
    public UISprite complete_stampC;
    public UISprite complete_bgC;

    public UISprite[] CheckmarkList;

    public UISprite[] BackgroundList;

    public UIDragScrollView DragScrollView;

    /// <summary>
    /// SetSEF fills colliders from the first child's hierarchy, while rootCollider is the collider
    /// on this object itself.
    /// </summary>
    public Collider[] colliders;
    public Collider rootCollider;

    public UISprite[] decoLine;
    public UILabel BottomLabel;

    public void SetMaterial(string name)
    {
        // A linear search applies the first material whose name equals the argument; with no
        // match, the cover keeps its current material.
        for (int i = 0; i < bookcovermaterialarray.Length; i++)
        {
            if (name == bookcovermaterialarray[i].name)
            {
                bookcovermesh.material = bookcovermaterialarray[i];
                break;
            }
        }

        // The width change runs on every call for any language other than kr, whether or not a
        // material matched.
        if (AppSettings.Instance.CurrentLanguage != AppSettings.eSupportLanguage.kr)
        {
            for (int i = 0; i < decoLine.Length; i++)
            {
                decoLine[i].width = 44;
            }
        }
    }

    [ContextMenu("SetSEF")]
    public void SetSEF()
    {
        // Each field is bound to a child by its exact name, so renaming a child in the prefab
        // changes what this finds.
        StageNum = ComUtils.GetComponentInChildren<UILabel>(gameObject, "StageNum",false);

        WinCondition = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Wincondition",false);
        Tip = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Tipcondition",false);
        SpriteStar1 = ComUtils.GetComponentInChildren<UISprite>(gameObject, "sprite(Starbg1)",false);
        GetCondition1 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(GetCondition1)",false);
        RewardIcon1 = ComUtils.GetComponentInChildren<UITexture>(gameObject, "Texture(RewardIcon1)",false);
        RewardName1 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(RewardName1)",false);
        RewardCnt1 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(RewardCnt1)",false);
        // The stamp and background names put the slot number after the closing parenthesis, unlike
        // the other parts of the slot.
        complete_stampA = ComUtils.GetComponentInChildren<UISprite>(gameObject, "Sprite(complete_stamp)1",false);
        complete_bgA = ComUtils.GetComponentInChildren<UISprite>(gameObject, "Sprite(complete_bg)1",false);

        SpriteStar2 = ComUtils.GetComponentInChildren<UISprite>(gameObject, "sprite(Starbg2)",false);
        GetCondition2 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(GetCondition2)",false);
        RewardIcon2 = ComUtils.GetComponentInChildren<UITexture>(gameObject, "Texture(RewardIcon2)",false);
        RewardName2 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(RewardName2)",false);
        RewardCnt2 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(RewardCnt2)",false); ;
        complete_stampB = ComUtils.GetComponentInChildren<UISprite>(gameObject, "Sprite(complete_stamp)2",false);
        complete_bgB = ComUtils.GetComponentInChildren<UISprite>(gameObject, "Sprite(complete_bg)2",false);

        SpriteStar3 = ComUtils.GetComponentInChildren<UISprite>(gameObject, "sprite(Starbg3)",false);
        GetCondition3 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(GetCondition3)",false);
        RewardIcon3 = ComUtils.GetComponentInChildren<UITexture>(gameObject, "Texture(RewardIcon3)",false);
        RewardName3 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(RewardName3)",false);
        RewardCnt3 = ComUtils.GetComponentInChildren<UILabel>(gameObject, "Label(RewardCnt3)",false);
        complete_stampC = ComUtils.GetComponentInChildren<UISprite>(gameObject, "Sprite(complete_stamp)3",false);
        complete_bgC = ComUtils.GetComponentInChildren<UISprite>(gameObject, "Sprite(complete_bg)3",false);

        // GetChild(0) requires at least one child. The result includes colliders on that child and
        // below it, and only active ones, because inactive objects are not requested.
        colliders = transform.GetChild(0).GetComponentsInChildren<Collider>();
        rootCollider = GetComponent<Collider>();
    }
}
