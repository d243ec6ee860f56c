/*
 * Swaps a renderer's main texture by service target and language. On Start, the serialized
 * condition and texture pairs are added to the base table; Setup then selects the first pair whose
 * service target and language match the current app settings, and Apply sets its texture.
 * CurrentCondition returns the matching entry's own condition object, the same instance Initialize
 * added, so the base class lookup by key finds it.
 */
using System;
using System.Linq;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class AssetVariantTextureByServiceLanguage : AssetVariant
    {
        [Space]
        [SerializeField]
        VariantInfo[] variantInfos;

        [Space]
        [SerializeField]
        Renderer targetRenderer;

        protected override void Apply()
        {
            // Does nothing when no variant was selected, or when its texture, the renderer or the
            // renderer's material is missing.
            VariantTexture current = this.current as VariantTexture;
            if (current == null) return;

            if (current.texture == null) return;
            if (targetRenderer == null) return;
            if (targetRenderer.material == null) return;

            // Renderer.material gives this renderer its own material instance, so other renderers
            // sharing the original material keep their texture.
            targetRenderer.material.mainTexture = current.texture;
        }

        protected override IVariantCondition CurrentCondition
        {
            get
            {
                if (variantInfos == null || variantInfos.Length <= 0) return null;

                // Only the first entry matching both the service target and the current language
                // is used; later matching entries are ignored.
                VariantInfo found = variantInfos.FirstOrDefault(
                    (target) =>
                    {
                        bool check1 = target.condition.serviceTarget == AppSettings.Instance.ServiceTarget ? true : false;
                        bool check2 = target.condition.languageCode == AppSettings.Instance.CurrentLanguage ? true : false;

                        return check1 && check2 ? true : false;
                    });
                return found != null ? found.condition : null;
            }
        }

        void Awake()
        {
        }

        void Start()
        {
            Initialize();
            // Setup already calls Apply when a match is found, so this call sets the same texture
            // again, or returns early when nothing matched.
            Apply();
        }

        void Initialize()
        {
            if (variantInfos == null || variantInfos.Length <= 0) return;

            foreach (VariantInfo info in variantInfos)
            {
                if (info == null) continue;
                // Each entry carries its own condition instance, so entries with equal target and
                // language are still added as separate keys.
                Add(info.condition, info.textureInfo);
            }

            Setup<VariantConditionServiceLanguage, VariantTexture>();
        }

        [Serializable]
        public sealed class VariantInfo
        {
            public VariantConditionServiceLanguage condition;
            public VariantTexture textureInfo;
        }
    }

    [Serializable]
    public sealed class VariantConditionServiceLanguage : IVariantCondition
    {
        public AppSettings.eServiceTarget serviceTarget;
        /// <summary>
        /// Defaults to Unknown, so an entry whose language was never set matches only when the
        /// current language is Unknown.
        /// </summary>
        public AppSettings.eSupportLanguage languageCode = AppSettings.eSupportLanguage.Unknown;

        public bool Equal(IVariantCondition condition)
        {
            if (condition == null) return false;

            return true;
        }
    }

    [Serializable]
    public sealed class VariantTexture : IVariantObject
    {
        public Texture texture;
    }
}
