/*
 * Applies language-specific textures and sprite lists to shared materials and atlases, based on
 * the app's current language. Initialize runs once behind a flag: it keeps a copy of the
 * configured entries, loads each default atlas from an asset bundle, points that atlas at the
 * entry's target material, captures its sprite list, and registers this instance with RootManager.
 * PrePare calls Initialize and then runs PrepareLocalizeData on every non-null entry to swap in
 * the matching material, texture and sprites. OnDestroy puts the saved entries back into the list.
 */
using UnityEngine;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

[UnityHelper.Persistent(true)]
public sealed class LocalizeMaterialManager : UnityHelper.MonoSingleton<LocalizeMaterialManager>
{
    [System.Serializable]
    public sealed class LanguageMaterial
    {
        public AppSettings.eSupportLanguage language;

        public string AtlasAssetBundleName;
        public string AtlasAssetName;

        public string TextureAssetBundleName;
        public string TextureAssetName;

        public UIAtlas atlas;

        public string OriginPath;
    }

    [System.Serializable]
    public sealed class LocalizeMaterial
    {
        [Header("기본 아틀라스")]
        public UIAtlas defaultAtlas = null;
        public string defaultAtlasAssetBundleName;
        public string defaultAtlasAssetName;

        [Header("메테리얼")]
        public Material target = null;
        public string assetBundleName;
        public string assetName;
        public List<LocalizeMaterialManager.LanguageMaterial> materials = null;

        public List<UISpriteData> SpriteList = new List<UISpriteData>();
    }

    bool initialized = false;

    [SerializeField]
    List<LocalizeMaterialManager.LocalizeMaterial> localizeMaterials = new List<LocalizeMaterialManager.LocalizeMaterial>();

    /// <summary>
    /// Holds references to the same entry objects as localizeMaterials, so restoring from it brings
    /// back list membership but not field changes such as target.
    /// </summary>
    List<LocalizeMaterialManager.LocalizeMaterial> savedDefaultData = new List<LocalizeMaterialManager.LocalizeMaterial>();

    void Initialize()
    {
        if (initialized == true)
            return;

        if (savedDefaultData != null)
        {
            // Every pass past the guard appends again, so calling Initialize after
            // SetInitialize(false) adds the entries a second time.
            savedDefaultData.AddRange(localizeMaterials);
        }

        // 에셋 번들의 경우 데이터가 로드되야 할 수 있으니 일단 로드만 일단 미리 해놓는다

        for (int i = 0; i < localizeMaterials.Count; ++i)
        {
            LocalizeMaterial localizeMaterial = localizeMaterials[i];

            if (localizeMaterial != null)
            {
                GameObject atlasObj = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<GameObject>
                    (localizeMaterial.defaultAtlasAssetBundleName, localizeMaterial.defaultAtlasAssetName);

                if (atlasObj != null)
                {
                    localizeMaterial.defaultAtlas = atlasObj.GetComponent<UIAtlas>();

                    // Until PrepareLocalizeData runs, the atlas renders with the target material
                    // set in the inspector.
                    localizeMaterial.defaultAtlas.spriteMaterial = localizeMaterial.target;

                    // Keeps the default sprite entries so they can be restored when the current
                    // language is the default language. Without this copy, a previous language's
                    // spriteList would stay on the atlas. Each Initialize pass adds the entries
                    // again.
                    localizeMaterial.SpriteList.AddRange(localizeMaterial.defaultAtlas.spriteList);
                }
            }
        }

        RootManager.Instance.LocalizeMaterialManagerInstance = LocalizeMaterialManager.Instance;

        initialized = true;
    }

    /// <summary>
    /// Passing false makes the next PrePare rerun Initialize and reload the default atlases.
    /// </summary>
    public void SetInitialize(bool value)
    {
        initialized = value;
    }

    /// <summary>
    /// Returns the target of the first entry whose stored assetName equals the lowercased argument,
    /// so stored names must already be lowercase. For example, "UI_Main" matches only an entry
    /// whose assetName is "ui_main". Returns null when nothing matches.
    /// </summary>
    public Material GetMaterial(string assetName)
    {
        for (int i = 0; i < localizeMaterials.Count; ++i)
        {
            LocalizeMaterial localizeMaterial = localizeMaterials[i];

            if(localizeMaterial.assetName.Equals(assetName.ToLower()) == true)
            {
                return localizeMaterial.target;
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same lookup as GetMaterial but returns defaultAtlas, which stays null until
    /// Initialize has loaded it.
    /// </summary>
    public UIAtlas GetAtlas(string assetName)
    {
        for (int i = 0; i < localizeMaterials.Count; ++i)
        {
            LocalizeMaterial localizeMaterial = localizeMaterials[i];

            if (localizeMaterial.assetName.Equals(assetName.ToLower()) == true)
            {
                return localizeMaterial.defaultAtlas;
            }
        }

        return null;
    }

    /// <summary>
    ///  설정되어 있는 언어애 따른 texture를 첨부한다
    /// </summary>
    public void PrePare()
    {
        // Must come first, so the default atlases and their captured sprite lists exist before any
        // entry is changed.
        Initialize();

        for (int i = 0; i < localizeMaterials.Count; ++i)
        {
            LocalizeMaterial localizeMaterial = localizeMaterials[i];
            if (localizeMaterial == null)
                continue;

            PrepareLocalizeData(ref localizeMaterial);
        }

    }

    /// <summary>
    /// 설정되어 있는 언어애 따른 UISprites를 변경한다
    /// </summary>
    void PrepareLocalizeData(ref LocalizeMaterial localizationData)
    {
        if (localizationData == null)
            return;

        for (int i = 0; i < localizationData.materials.Count; ++i)
        {
            LanguageMaterial languageMaterial = localizationData.materials[i];
            if (languageMaterial == null)
                continue;

            // Only the first entry for the current language is applied, because the loop breaks
            // after it.
            if (AppSettings.Instance.CurrentLanguage == languageMaterial.language)
            {
                //에셋번들 자체로 텍스처가 할당된 머티리얼
                Material material = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<Material>(localizationData.assetBundleName, localizationData.assetName);
                Texture texture = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<Texture>(languageMaterial.TextureAssetBundleName, languageMaterial.TextureAssetName);

                // Shaders that declare _MainTex get the texture by that name. Otherwise the
                // material's mainTexture is assigned.
                if (material.HasProperty("_MainTex") == true) {
                    material.SetTexture("_MainTex", texture);
                } else {
                    material.mainTexture = texture;
                }

                localizationData.target = material;

                if (localizationData.defaultAtlas != null) {
                    localizationData.defaultAtlas.spriteMaterial = material;

                    // The default language restores the sprite list captured in Initialize. Any
                    // other language takes the sprites of its own atlas, and if that atlas fails
                    // to load, the previous sprite list is kept and only a log line is written.
                    if(AppSettings.Instance.CurrentLanguage == AppSettings.Instance.DefaultLanguage)
                        localizationData.defaultAtlas.spriteList = localizationData.SpriteList;
                    else
                    {
                        GameObject atlasObj = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAsset<GameObject>(languageMaterial.AtlasAssetBundleName, languageMaterial.AtlasAssetName);
                        UIAtlas atlas = atlasObj != null ? atlasObj.GetComponent<UIAtlas>() : null;

                        if (atlas != null)
                        {
                            localizationData.defaultAtlas.spriteList = atlas.spriteList;
                        }
                        else
                        {
                            Debug.Log(string.Format("LocalizeMeterialManager.Prepare() : Texture atlas is null! - [AssetBundleName] = {0}    [AtlasName] = {1}", languageMaterial.AtlasAssetBundleName, languageMaterial.AtlasAssetName));
                        }
                    }
                }

                break;
            }
        }
    }


    protected override void OnDestroy()
    {
        // Restores the saved entries before the base singleton teardown runs.
        if (savedDefaultData != null)
        {
            localizeMaterials.Clear();
            localizeMaterials.AddRange(savedDefaultData);
        }

        base.OnDestroy();
    }
}
