/*
 * Shows a construction-zone effect on a landmark. Init instantiates the effect from the
 * blockbuilding asset bundle under the landmark and plays its build clip. Update switches on the
 * fx_under_construction child once that clip stops. Release, called from CBuildingBase.Release,
 * plays the demolition clip.
 */
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

/// <summary>
/// 랜드마크 건축법.
/// </summary>
public sealed class CLandmarkBuilding : MonoBehaviour
{
    private GameObject goEffect;
    private Animation Ani;
    private GameObject subObj;

    public void Init(GameObject _landmark)
    {
        var etcAssetBundleFolder = "blockbuilding";
        var eft_const_name = "construction_zone";
        var filePath = Utility.CombinePath(etcAssetBundleFolder, eft_const_name);

        goEffect = filePath.LoadAndInstantiate(eft_const_name, _landmark.transform);

        Ani = goEffect.GetComponentInChildren<Animation>();

        if (Ani != null)
            Ani.Play("construction_zone_build");
    }

    public void Release()
    {
        if (Ani != null)
        {
            var ani_name = "construction_zone_demolition";
            Ani.Play(ani_name);
            // The effect and this component are destroyed after the demolition clip's length;
            // without an Animation neither is destroyed here.
            Destroy(goEffect, Ani[ani_name].length);
            Destroy(this, Ani[ani_name].length);
        }
    }

    void Update()
    {
        // Once subObj is found the lookup stops; until then it is retried every frame after the
        // build clip ends.
        if (subObj == null && goEffect != null)
        {
            if (Ani != null)
            {
                if (!Ani.IsPlaying("construction_zone_build"))
                {
                    subObj = ComUtils.GetGameObjectInChildren(goEffect, "fx_under_construction");
                    if (subObj != null)
                    {
                        if (!subObj.activeSelf)
                            subObj.SetActive(true);
                    }
                }
            }
        }
    }
}
