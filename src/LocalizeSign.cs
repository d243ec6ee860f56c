/*
 * Localizes one UI element at Start, choosing one strategy by LocalizeMode. Each strategy reads
 * only its own group of serialized fields: particle and mesh textures, label strings, sprite
 * names, UI textures, position offsets, font size or visibility. Most texture modes use the
 * current language's enum value as an index into ChangeTextureList, and fall back to en when that
 * index is out of range. Several modes end by calling SetupSnap, so that changeSprite is resized
 * to its new sprite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public sealed class LocalizeSign : MonoBehaviour
{
    /// <summary>
    /// Each value selects exactly one SetupX method in Setup. Fields that belong to other modes are
    /// ignored.
    /// </summary>
    public enum eMode
    {
        particle,
        label,
        atlas,
        hero,
        texture,
        meshRenderer,
        positionMove,
        snap,
        labelsize,
        active,
        TextureAtlasSprite
    }

    public enum eMoveDirection
    {
        None,
        left,
        right,
        up,
        down,
    }

    public eMode LocalizeMode;

    #region particle variable

    public ParticleSystemRenderer Glow;
    public ParticleSystemRenderer Text_img;
    public List<Texture> ChangeTextureList = new List<Texture>();

    #endregion

    #region label variable

    [Serializable]
    public sealed class moveInfo
    {
        public eMoveDirection direction;
        public float pos;

        /// <summary>
        /// Turns the direction into a unit vector and scales it by pos. For example, direction left
        /// with pos 20 gives (-20, 0, 0). None gives a zero vector.
        /// </summary>
        public Vector3 posVec
        {
            get
            {
                Vector3 vec = Vector3.zero;
                switch (direction)
                {
                    case eMoveDirection.None:
                        vec = Vector3.zero;
                        break;
                    case eMoveDirection.left:
                        vec = Vector3.left;
                        break;
                    case eMoveDirection.right:
                        vec = Vector3.right;
                        break;
                    case eMoveDirection.up:
                        vec = Vector3.up;
                        break;
                    case eMoveDirection.down:
                        vec = Vector3.down;
                        break;
                    default:
                        break;
                }

                return pos * vec;
            }
        }
    }
    /// <summary>
    /// One localized string entry: a key looked up in StrMGR under category, plus optional format
    /// arguments in str and an optional NGUI colour.
    /// </summary>
    [Serializable]
    public sealed class labelKey
    {
        public Category category;
        public bool useColor;
        public string key = string.Empty;
        /// <summary>
        /// The number of arguments decides how the string is built: none uses the text as is, one
        /// is formatted into "{0}" or else prefixed, and two or more go through string.Format.
        /// </summary>
        public List<string> str = new List<string>();
        /// <summary>
        /// An empty colorHex makes SetupLabel switch useColor off on the entry itself.
        /// </summary>
        public string colorHex = string.Empty;
    }

    public List<UILabel> labelList = new List<UILabel>();
    public List<labelKey> labelkeyList = new List<labelKey>();

    #endregion

    #region atlas variable

    [SerializeField]
    private UILabel labelsizeTarget;

    [SerializeField]
    private UISprite changeSprite;
    /// <summary>
    /// Base sprite name for atlas mode; English gets "_en" appended to it.
    /// </summary>
    public string changeSpriteName;
    #endregion

    #region texture variable

    [SerializeField]
    private UITexture changeTexture;

    #endregion

    #region meshRenderer variable

    [SerializeField]
    private MeshRenderer changeMeshRenderer;

    #endregion


    #region positionMove variable

    [SerializeField]
    private GameObject moveTarget;

    [SerializeField]
    private List<moveInfo> moveVecList = new List<moveInfo>();

    #endregion

    #region snap variable
    public List<UISprite> spriteSnapList = new List<UISprite>();

    /// <summary>
    /// Font size used by labelsize mode for languages other than kr. Any value of 0 or below, like
    /// the default -1, leaves the label unchanged.
    /// </summary>
    public int changesize = -1;
    #endregion

    #region active variable

    [Serializable]
    public sealed class active
    {
        public enum eKind
        { 
            en,
            facebook
        }
        public GameObject obj;
        public eKind targetEnum;
        /// <summary>
        /// Can only hide obj, never show it. Kind en hides it for the en and th languages, and kind
        /// facebook hides it on the FacebookGameRoom market.
        /// </summary>
        public void ShowObject()
        {
            if (obj == null) return;
            switch (targetEnum)
            {
                case eKind.en:
                    if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.en ||
                        AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.th)
                    {
                        obj.SetActive(false); 
                    }
                    break;
                case eKind.facebook:
                    if (AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.FacebookGameRoom)
                    {
                        obj.SetActive(false); 
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public active activeObj;
    #endregion

    #region TextureAtlasSprite variable
    /// <summary>
    /// Maps a language to a sprite name for TextureAtlasSprite mode. Lookups return the first entry
    /// for the language.
    /// </summary>
    [Serializable]
    public sealed class TextureAtlasSpriteInfo
    {
        public string spriteName;
        public AppSettings.eSupportLanguage languageCode = AppSettings.eSupportLanguage.Unknown;
    }

    public List<TextureAtlasSpriteInfo> textureAtlasSpriteInfos = new List<TextureAtlasSpriteInfo>();

    #endregion

    void Start()
    {
        Setup();
    }

    private void Setup()
    {
        switch (LocalizeMode)
        {
            case eMode.particle:
                SetupParticle();
                break;
            case eMode.label:
                SetupLabel();
                break;
            case eMode.atlas:
                SetupAtlas();
                break;
            case eMode.hero:
                SetupHero();
                break;
            case eMode.texture:
                SetupTexture();
                break;
            case eMode.meshRenderer:
                SetupMeshRenderer();
                break;
            case eMode.positionMove:
                SetupPositionMove();
                break;
            case eMode.snap:
                SetupSnap();
                break; 
            case eMode.labelsize:
                SetupLabelSize();
                break;
            case eMode.active:
                SetupActive();
                break;
            case eMode.TextureAtlasSprite:
                SetupTextureAtlasSprite();break;
            // Reached only when the serialized mode holds a number that is not an enum member.
            default:
                Debug.LogError("LocalizeSign.Setup() : Invalid mode - " + LocalizeMode.ToString());
                break;
        }
    }

    #region particle

    private void SetupParticle()
    {
        // Text_img is required because its material receives the texture. Snapping the sprites
        // runs even when there are no textures.
        if (ChangeTextureList.Count > 0 && Text_img != null)
        {
            SetupParticleChangeTexture();
        }

        if (spriteSnapList.Count > 0)
        {
            for (int i = 0; i < spriteSnapList.Count; ++i)
            {
                UISprite spriteSnap = spriteSnapList[i];
                if (spriteSnap == null)
                    continue;

                spriteSnap.MakePixelPerfect();
            }
        }
    }

    private void SetupParticleChangeTexture()
    {
        if (ChangeTextureList == null)
            return;

        // Example: with two textures, any language whose enum value is 2 or more falls back to the
        // en path.
        int currentLanguageIndex = (int)AppSettings.Instance.CurrentLanguage;
        if (currentLanguageIndex >= 0 && currentLanguageIndex < ChangeTextureList.Count)
        {
            SetupParticleChangeTexture(AppSettings.Instance.CurrentLanguage);
        }
        else
        {
            SetupParticleChangeTextureDefault();
        }
    }

    /// <summary>
    /// For en, the English step first disables Glow and sets texture 1. The call below then sets
    /// the texture at en's own enum index, which replaces texture 1 unless that index is out of
    /// range.
    /// </summary>
    private void SetupParticleChangeTexture(AppSettings.eSupportLanguage languageCode)
    {
        switch (languageCode)
        {
            case AppSettings.eSupportLanguage.en:
            {
                SetupParticleChangeTextureToEnglish();
            }
            break;
        }

        int textureIndex = (int)languageCode;
        SetupParticleChangeMaterialTexture(textureIndex);
    }

    private void SetupParticleChangeTextureDefault()
    {
        SetupParticleChangeTexture(AppSettings.eSupportLanguage.en);
    }

    private void SetupParticleChangeTextureToEnglish()
    {
        if (Glow != null)
        {
            Glow.enabled = false;
        }

        int textureIndex = 1;
        SetupParticleChangeMaterialTexture(textureIndex);
    }

    /// <summary>
    /// Out-of-range indices are ignored, so the previous texture stays.
    /// </summary>
    private void SetupParticleChangeMaterialTexture(int index)
    {
        if (ChangeTextureList == null)
            return;

        if (index < 0 || index >= ChangeTextureList.Count)
            return;

		Text_img.material.mainTexture = ChangeTextureList[index];
    }

    #endregion

    #region label

    private void SetupLabel()
    {
        // With two or more keys and exactly one label, the strings of all keys are appended to
        // that label in order. Any text it already has is kept. With two or more keys and any
        // other label count, nothing happens.
        if (labelkeyList.Count >= 2)
        {
            if (labelList.Count == 1)
            {
                for (int i = 0; i < labelkeyList.Count; ++i)
                {
                    labelKey target = labelkeyList[i];
                    if (target == null)
                        continue;

                    int strCount = target.str.Count;

                    // This writes back into the serialized entry, so the entry stays uncoloured
                    // after this.
                    if (string.IsNullOrEmpty(target.colorHex))
                        target.useColor = false;
                    if (target.useColor)
                    {
                        // Opens an NGUI colour tag such as "[ff0000]", which "[-]" below closes.
                        labelList[0].text += string.Format("{0}{1}{2}", "[", target.colorHex, "]");
                    }

                    if (strCount == 0)
                    {
                        labelList[0].text += StrMGR.Instance.GetString(target.category, target.key);
                    }
                    else if (strCount == 1)
                    {
                        // With one argument, a template containing "{0}" is formatted, as "{0}
                        // Gold" with "100" gives "100 Gold". Otherwise the argument is put in
                        // front: "Gold" gives "100Gold".
                        bool checkstringform = StrMGR.Instance.GetString(target.category, target.key).Contains("{0}");
                        if (checkstringform)
                        {
                            labelList[0].text += string.Format(StrMGR.Instance.GetString(target.category, target.key), target.str[0]);
                        }
                        else
                        {
                            labelList[0].text += string.Format("{0}{1}", target.str[0], StrMGR.Instance.GetString(target.category, target.key));
                        }
                    }
                    else
                    {
                        // With two or more arguments the template must have matching placeholders,
                        // {0}, {1} and so on.
                        labelList[0].text += string.Format(StrMGR.Instance.GetString(target.category, target.key), target.str.ToArray());
                    }

                    if (target.useColor)
                    {
                        labelList[0].text += "[-]";
                    }
                }
            }
        }
        else
        {
            // Fewer than two keys: label i gets key i. Colour tags are not applied in this branch.
            for (int i = 0; i < labelList.Count; ++i)
            {
                labelKey target = labelkeyList[i];
                if (target == null)
                    continue;

                int strCount = target.str.Count;

                if (strCount == 0)
                {
                    labelList[i].text = StrMGR.Instance.GetString(target.category, target.key);
                }
                else if (strCount == 1)
                {
                    bool checkstringform = StrMGR.Instance.GetString(target.category, target.key).Contains("{0}");
                    if (checkstringform)
                    {
                        labelList[i].text = string.Format(StrMGR.Instance.GetString(target.category, target.key), target.str[0]);
                    }
                    else
                    {
                        labelList[i].text = string.Format("{0}{1}",target.str[0], StrMGR.Instance.GetString(target.category, target.key));
                    }
                    
                }
                else
                {
                    labelList[i].text = string.Format(StrMGR.Instance.GetString(target.category, target.key), target.str.ToArray());
                }
            }
        }
    }

    #endregion

    #region atlas

    private void SetupAtlas()
    {
        if (ChangeTextureList == null)
            return;

        // Either textures or a base sprite name is enough to run the swap.
        if (ChangeTextureList.Count > 0 || !string.IsNullOrEmpty(changeSpriteName))
        {
            SetupAtlasChangeSprite();
        }
    }

    private void SetupAtlasChangeSprite()
    {
        // Only the size of ChangeTextureList decides whether the current language is used. With an
        // empty list and a sprite name, the en branch runs and picks the "_en" sprite.
        int currentLanguageIndex = (int)AppSettings.Instance.CurrentLanguage;
        if(currentLanguageIndex >= 0 && currentLanguageIndex < ChangeTextureList.Count)
        {
            SetupAtlasChangeSprite(AppSettings.Instance.CurrentLanguage);
        }
        else
        {
            SetupAtlasChangeSpriteDefault();
        }
    }

    private void SetupAtlasChangeSprite(AppSettings.eSupportLanguage languageCode)
    {
        // Example: changeSpriteName "btn_buy" becomes "btn_buy_en" for en and stays "btn_buy" for
        // every other language.
        string spriteName = languageCode  == AppSettings.eSupportLanguage.en ? string.Format("{0}{1}", changeSpriteName, "_en") : changeSpriteName;
        changeSprite.spriteName = spriteName;
        SetupSnap();
    }

    private void SetupAtlasChangeSpriteDefault()
    {
        SetupAtlasChangeSprite(AppSettings.eSupportLanguage.en);
    }

    #endregion

    #region hero

    /// <summary>
    /// Expects labelList[0] and at least two labelkeyList entries. Key 0 sets the text, and key 1
    /// is appended using the same argument rules as label mode.
    /// </summary>
    private void SetupHero()
    {
        UILabel label = labelList[0];
        if (label == null)
            return;

        label.text = StrMGR.Instance.GetString(labelkeyList[0].category, labelkeyList[0].key);

        int strCount = labelkeyList[1].str.Count;
        if(strCount == 0)
        {
            label.text += StrMGR.Instance.GetString(labelkeyList[1].category, labelkeyList[1].key);
        }
        else if(strCount == 1)
        {
            bool checkstringform = StrMGR.Instance.GetString(labelkeyList[1].category, labelkeyList[1].key).Contains("{0}");
            if (checkstringform)
            {
                label.text += string.Format(StrMGR.Instance.GetString(labelkeyList[1].category, labelkeyList[1].key), labelkeyList[1].str[0]);
            }
            else
            {
                label.text += string.Format("{0}{1}", labelkeyList[1].str[0], StrMGR.Instance.GetString(labelkeyList[1].category, labelkeyList[1].key));
            }
        }
        else
        {
            label.text += string.Format(StrMGR.Instance.GetString(labelkeyList[1].category, labelkeyList[1].key), labelkeyList[1].str.ToArray());
        }
    }

    #endregion

    #region texture

    private void SetupTexture()
    {
        if (changeTexture == null)
            return;

        if (ChangeTextureList == null)
            return;

        // Needs changeTexture and at least one texture to have an effect. The sprite-name check
        // alone only leads to the bounds guard.
        if (ChangeTextureList.Count > 0 || !string.IsNullOrEmpty(changeSpriteName))
        {
            SetupTextureChangeSprite();
        }
    }
     
    private void SetupTextureChangeSprite()
    {
        int currentLanguageIndex = (int)AppSettings.Instance.CurrentLanguage;
        if (currentLanguageIndex >= 0 && currentLanguageIndex < ChangeTextureList.Count)
        {
            SetupTextureChangeSprite(AppSettings.Instance.CurrentLanguage);
        }
        else
        {
            SetupTextureChangeSpriteDefault();
        }
    }

    private void SetupTextureChangeSprite(AppSettings.eSupportLanguage languageCode)
    { 
        // The language's enum value is the texture index, so ChangeTextureList must be ordered
        // like eSupportLanguage.
        int mainTextureIndex = (int)languageCode;
        SetupTextureChangeMainTexture(mainTextureIndex);
    }

    private void SetupTextureChangeSpriteDefault()
    {
        SetupTextureChangeSprite(AppSettings.eSupportLanguage.en);
    }

    private void SetupTextureChangeMainTexture(int index)
    {
        if (index < 0 || index >= ChangeTextureList.Count)
            return;

        changeTexture.mainTexture = ChangeTextureList[index];
    }

    #endregion

    #region meshRenderer

    private void SetupMeshRenderer()
    { 
        if (changeMeshRenderer == null)
            return;

        if (ChangeTextureList == null)
            return;

        if (ChangeTextureList.Count > 0 || !string.IsNullOrEmpty(changeSpriteName))
        {
            SetupMeshRendererChangeTexture();
        }
    }

    private void SetupMeshRendererChangeTexture()
    {
        int currentLanguageIndex = (int)AppSettings.Instance.CurrentLanguage;
        if (currentLanguageIndex >= 0 && currentLanguageIndex < ChangeTextureList.Count)
        {
            SetupMeshRendererChangeTexture(AppSettings.Instance.CurrentLanguage);
        }
        else
        {
            SetupMeshRendererChangeTextureDefault();
        }
    }

    private void SetupMeshRendererChangeTexture(AppSettings.eSupportLanguage languageCode)
    {
        // Same indexing rule as texture mode: list order must follow the eSupportLanguage values.
        int mainTextureIndex = (int)languageCode;
        SetupMeshRedererChangeMainTexture(mainTextureIndex);
    }

    private void SetupMeshRendererChangeTextureDefault()
    {
        SetupMeshRendererChangeTexture(AppSettings.eSupportLanguage.en);
    }

    private void SetupMeshRedererChangeMainTexture(int index)
    {
        if (index < 0 || index >= ChangeTextureList.Count)
            return;

        Texture texture = ChangeTextureList[index];
        // Renderer.material gives this renderer its own material instance, so the shared material
        // asset is not modified.
        changeMeshRenderer.material.mainTexture = texture;
    }

    #endregion



    #region positionMove

    private void SetupPositionMove()
    {
        if (moveTarget == null)
            return;

        // moveVecList is indexed by the language's enum value. Only the entry at the current
        // language's index is applied, and entries with direction None are skipped.
        for (int i = 0; i < moveVecList.Count; ++i)
        {
            moveInfo info = moveVecList[i];

            if (info == null)
                continue;

            if (info.direction == eMoveDirection.None)
                continue;

            if (i != (int)AppSettings.Instance.CurrentLanguage)
                continue;

            // Example: entry { up, 15 } moves the target 15 units up from its current local
            // position.
            moveTarget.SetLocalPosition(moveTarget.transform.localPosition + info.posVec);
        }
    }
    #endregion

    #region snap

    /// <summary>
    /// Resizes changeSprite to its current sprite's pixel size after a sprite name change.
    /// </summary>
    private void SetupSnap()
    {
        if (changeSprite != null)
        {
            changeSprite.MakePixelPerfect();
        }
    }


    #endregion

    #region labelsize

    private void SetupLabelSize()
    {
        // kr keeps the size set in the editor.
        if(AppSettings.Instance.CurrentLanguage != AppSettings.eSupportLanguage.kr && changesize > 0)
        {
            labelsizeTarget.fontSize = changesize;
        }
    }

    #endregion

    #region active
    private void SetupActive()
    {
        if (activeObj == null) return;
        activeObj.ShowObject();
    }

    #endregion

    #region TextureAtlasSprite

    private void SetupTextureAtlasSprite()
    {
        if (changeSprite == null)
            return;

        // Falls back to the en entry when the current language has none. If both are missing, the
        // sprite is left as it is.
        TextureAtlasSpriteInfo info = GetTextureAtlasSpriteInfo(AppSettings.Instance.CurrentLanguage);
        if (info == null)
        {
            info = GetTextureAtlasSpriteInfo(AppSettings.eSupportLanguage.en);
        }

        if (info == null)
            return;

        changeSprite.spriteName = info.spriteName;
        SetupSnap();
    }

    private TextureAtlasSpriteInfo GetTextureAtlasSpriteInfo(AppSettings.eSupportLanguage languageCode)
    {
        // Returns null when no entry matches.
        TextureAtlasSpriteInfo target = textureAtlasSpriteInfos.FirstOrDefault(target_ => target_.languageCode == languageCode);
        return target;
    }

    #endregion
}
