/*
 * Applies localized materials and sprite lists to a set of NGUI atlases when the object starts.
 * For each atlas, a material is fetched by the atlas name if it has none. That material's name is
 * then used to look up a full atlas and a replacement material from the shared
 * LocalizeMaterialManager singleton. Both must be found before the atlas is rewritten.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizeAtlas : MonoBehaviour
{
    public List<UIAtlas> atlases = new List<UIAtlas>();

    void Start()
    {
        for (int i = 0; i < atlases.Count; ++i)
        {
            if (atlases[i] == null)
                continue;

            if (atlases[i].spriteMaterial == null)
            {
                atlases[i].spriteMaterial = UnityHelper.MonoSingleton<LocalizeMaterialManager>.Instance.GetMaterial(atlases[i].name);
            }

            if (atlases[i].spriteMaterial == null)
                continue;

            UIAtlas atlasAll = UnityHelper.MonoSingleton<LocalizeMaterialManager>.Instance.GetAtlas(atlases[i].spriteMaterial.name);
            if (atlasAll == null)
                continue;

            Material changeMat = UnityHelper.MonoSingleton<LocalizeMaterialManager>.Instance.GetMaterial(atlases[i].spriteMaterial.name);
            // Swapping the material without the matching sprite list would leave sprite rectangles
            // pointing at the old layout, so both are replaced together.
            if (changeMat != null)
            {
                atlases[i].spriteMaterial = changeMat;
                atlases[i].spriteList = atlasAll.spriteList;
            }
        }
    } 
}
