/*
 * Represents one tutorial board space: it holds the space's table data, gives standing points and
 * facing for pieces, and shows toll, ownership-tag and landmark decorations on itself. Start
 * caches the BoxCollider and the first Animation found in the object or its children. Initialize
 * resolves the BlockInfo's Idx and LandmarkIdx into table records and finds the board_icon and
 * board_pan child renderers; SetIcon and CreateLandMark depend on those results. The position
 * methods lift their results by half the collider's height once Start has cached it. When
 * something enters the trigger, the board clip replays and TutorialResource shows a corner or
 * normal effect.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;
using UnityEngine.Events;
using Global = dalmeTra.BlueMarbleM.Client.Global;

public sealed class TutorialBlock : MonoBehaviour
{
    public enum BlockType
    {
        NORMAL = 0,
        CORNER = 1
    }
    /// <summary>
    /// Type selects which TutorialResource effect OnTriggerEnter shows, and marks the spaces where
    /// TutorialBlockManager.CalculateWayPoint adds a waypoint.
    /// </summary>
    public BlockType Type = BlockType.NORMAL;

    public int Index { get; private set; }
    public BlockInfo BlockInfo { get; private set; }
    public CResBlockInfo ResourceBlockInfo { get; private set; }
    public LandmarkInfo LandMarkInfo { get; private set; }
    /// <summary>
    /// Write-only; assigning it has no effect until Start has cached the BoxCollider.
    /// </summary>
    public bool EnableCollider
    {
        set
        {
            if (boxCollider != null)
            {
                boxCollider.enabled = value;
            }
        }
    }

    /// <summary>
    /// Standing points for pieces on this space, read by GetPosition(int); of constructs, only
    /// element 1 is used, as the parent of landmarks in CreateLandMark.
    /// </summary>
    [SerializeField] private Transform[] positions = null;
    [SerializeField] private Transform[] constructs = null;

    /// <summary>
    /// Serializable so the root and dots can be assigned in the inspector; ShowLandMarkRate lights
    /// dots[level - 1].
    /// </summary>
    [System.Serializable]
    private sealed class LandMarkRate
    {
        public GameObject rootObj = null;
        public GameObject[] dots = null;
    }

    [SerializeField] private LandMarkRate landmarkRate = null;
    public UILabel tollRate = null;

    /// <summary>
    /// Current toll multiplier shown on tollRate: TollRateUp sets it to 2 when the label is hidden
    /// and doubles it otherwise.
    /// </summary>
    int tollRateLevel = 0;
    private BoxCollider boxCollider = null;
    private Renderer boardIcon = null;
    private Renderer boardPan = null;
    private Animation animation = null;
    private AnimationClip clip = null;

    /// <summary>
    /// The ownership tag spawned by SetTagBuffRateToTourBlock; each call destroys the previous one.
    /// </summary>
    private GameObject tourRateTag = null;

    /// <summary>
    /// Falls back to the block's own position when index is past the end of positions, e.g. index 3
    /// with three points. The y lift uses the collider's local size, so size.y 0.4 adds 0.2
    /// whatever the object's scale.
    /// </summary>
    public Vector3 GetPosition(int index)
    {
        Vector3 result = Vector3.zero;

        if (positions.Length > index)
        {
            result = positions[index].position;
        }
        else
        {
            result = transform.position;
        }

        if (boxCollider != null)
        {
            result.y += boxCollider.size.y * 0.5f;
        }

        return result;
    }

    public Vector3 GetPosition()
    {
        Vector3 result = transform.position;

        if (boxCollider != null)
        {
            result.y += boxCollider.size.y * 0.5f;
        }

        return result;
    }

    /// <summary>
    /// clip stays null if the Animation has no clip named board_ani_0, and OnTriggerEnter then
    /// cannot read clip.name.
    /// </summary>
    private void Start()
    {
        boxCollider = gameObject.GetComponent<BoxCollider>();

        animation = gameObject.GetComponentInChildren<Animation>();
        if(animation != null)
        {
            clip = animation.GetClip("board_ani_0");
        }
    }

    public void SetIndex(int index)
    {
        Index = index;
    }

    /// <summary>
    /// Index is set here as well as in SetIndex. The child scan stops once both renderers are
    /// found; a missing child leaves its field null, and SetIcon then returns without effect.
    /// </summary>
    public void Initialize(int index, BlockInfo blockInfo)
    {
        Index = index;
        this.BlockInfo = blockInfo;
        ResourceBlockInfo = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(blockInfo.Idx);
        LandMarkInfo = SingletonGO<TableMGR>.Instance.LandMarkInfoData.FindFromIndex(this.BlockInfo.LandmarkIdx);

        for (int i = 0;i<transform.childCount;i++)
        {
            Transform child = transform.GetChild(i);
            if (child.name.Equals("board_icon"))
            {
                boardIcon = child.GetComponent<Renderer>();
            }
            if (child.name.Equals("board_pan"))
            {
                boardPan = child.GetComponent<Renderer>();
            }

            if (boardIcon != null && boardPan != null)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Picks facing by index band: 9–15 turn 90°, 17–23 turn 180°, 25–31 turn -90°. Every other
    /// index, including 0–8, 16 and 24, stays unrotated; for example Index 20 gives (0, 180, 0).
    /// </summary>
    public Vector3 GetEulerAngle()
    {
        if (Index >= 9 && Index <= 15)
        {
            return new Vector3(0, 90, 0);
        }
        if (Index >= 17 && Index <= 23)
        {
            return new Vector3(0, 180, 0);
        }
        if (Index >= 25 && Index <= 31)
        {
            return new Vector3(0, -90, 0);
        }

        return Vector3.zero;
    }

    /// <summary>
    /// A null or empty name hides the icon instead of loading a texture. Reading Renderer.material
    /// gives this renderer its own material instance, so the texture change applies to this block
    /// only.
    /// </summary>
    public void SetIcon(string assetName)
    {
        if (boardIcon == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(assetName))
        {
            boardIcon.enabled = false;
        }
        else
        {
            boardIcon.enabled = true;
            boardIcon.material.mainTexture = AssetBundleManagerExtensions.LoadTexture("blocktexture", assetName);
        }
    }

    /// <summary>
    /// While the label is hidden the multiplier restarts at 2 and the label is shown; later calls
    /// double it, giving x2, x4, x8. The value returned is the block's position, not the label's.
    /// </summary>
    public Vector3 TollRateUp()
    {
        if (!tollRate.gameObject.activeSelf)
        {
            tollRateLevel = 2;
            tollRate.gameObject.SetActive(true);
        }
        else
        {
            tollRateLevel *= 2;
        }

        tollRate.text = "x" + tollRateLevel;

        return transform.position;
    }

    /// <summary>
    /// rate is 2^curBuildLevel, so level 0 gives 1 and level 3 gives 8. exRate keeps the rate of a
    /// replaced tag and is used only when rate is not positive, e.g. a negative level, whose
    /// fraction truncates to 0.
    /// </summary>
    public void SetTagBuffRateToTourBlock(int curBuildLevel, TutorialPlayer player)
    {
        int exRate = 1;
        int rate = (int)Mathf.Pow(2, curBuildLevel);

        if (tourRateTag != null)
        {
            LandOwnerTagController ro = tourRateTag.GetComponent<LandOwnerTagController>();
            exRate = ro.Rate;
            // The old tag is destroyed before the player check, so calling with a null player only
            // removes the tag.
            Destroy(tourRateTag);
        }

        if (player != null)
        {
            // ColorIndex 0 selects the red asset; any other value selects green.
            string color = player.ColorIndex == 0 ? "red" : "green";
            string assetName = string.Format("tag_{0}", color);
            string bundleName = Utility.CombinePath("block", assetName);
            tourRateTag = AssetBundleManagerExtensions.LoadAndInstantiate(bundleName, assetName, transform);
            tourRateTag.transform.localPosition = Vector3.zero;
            tourRateTag.transform.rotation = transform.rotation;

            LandOwnerTagController lo = ComUtils.AddComponent<LandOwnerTagController>(tourRateTag);
            if (rate > 0)
            {
                lo.Init(rate);
            }
            else
            {
                lo.Init(exRate);
            }
        }
    }

    /// <summary>
    /// A level of 0 or below hides the root. A positive level shows the root and lights dots[level
    /// - 1]; level must be at most dots.Length. Dots are never turned off here, so dots lit by
    /// earlier calls stay on.
    /// </summary>
    public void ShowLandMarkRate(int level)
    {
        if (landmarkRate == null)
        {
            return;
        }

        landmarkRate.rootObj.SetActive(level > 0);
        if (level > 0)
        {
            landmarkRate.dots[level - 1].SetActive(true);
        }
    }


    /// <summary>
    /// Calling Stop before Play restarts the clip from its first frame when a second piece enters
    /// while it is still playing.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if(animation != null)
        {
            animation.Stop();
            animation.Play(clip.name);

            if(Type == BlockType.CORNER)
            {
                TutorialResource.Instance.ShowCorner(transform);
            }
            else
            {
                TutorialResource.Instance.ShowNormal(transform);
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {

    }

    /// <summary>
    /// Needs the LandMarkInfo found by Initialize; without it the method logs the block and
    /// landmark indices and returns. The asset name joins the landmark's image name with red or
    /// green, chosen by colorIndex as in SetTagBuffRateToTourBlock.
    /// </summary>
    public void CreateLandMark(int colorIndex, bool immediateBuild = false)
    {
        if(LandMarkInfo == null)
        {
            Debug.LogError(string.Format("LandMarkInfo Null ==> Block: {0}, LandMark: {1} ", BlockInfo.Idx, BlockInfo.LandmarkIdx));
            return;
        }

        string color = colorIndex == 0 ? "red" : "green";
        string assetName = string.Format("{0}_{1}", LandMarkInfo.ImageName, color);
        string bundleName = Utility.CombinePath("blocklandmark", assetName);
        GameObject landmark = AssetBundleManagerExtensions.LoadAndInstantiate(bundleName, assetName, constructs[1]);
        landmark.SetName("LandMark");

        SoundManager.Instance.PlaySound("Landmark_build", SoundInfoData.SoundType.VOICE);

        // A deferred build shows a construction zone under the landmark. An immediate build plays
        // the finish effect instead and destroys it after 3 seconds.
        if (!immediateBuild)
        {
            GameObject construction = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("blockbuilding", "construction_zone"), "construction_zone", landmark.transform);

            GameObject effect = construction.FindFromName("fx_under_construction");
            if (effect != null)
            {
                effect.SetActive(true);
            }
        }
        else
        {
            GameObject effect = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("effect", "fx_landmark_finish"), "fx_landmark_finish", landmark.transform);
            Destroy(effect, 3.0f);
        }

        // Searches every renderer, including inactive ones, for the first material named either
        // MaterialName or MaterialName plus " (Instance)", the suffix Unity adds to instanced
        // materials. The inner break only leaves the material loop, so the check after it stops
        // the renderer loop.
        Renderer[] renderers = landmark.GetComponentsInChildren<Renderer>(true);
        Material landmarkMaterial = null;
        for (int i = 0; i < renderers.Length; ++i)
        {
            Renderer renderer = renderers[i];
            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                Material material = renderer.materials[j];

                if (material == null)
                    continue;

                if (material.name.Equals(LandMarkInfo.MaterialName))
                {
                    landmarkMaterial = material;
                    break;
                }

                var name = string.Format("{0} (Instance)", LandMarkInfo.MaterialName);
                if(material.name.Equals(name))
                {
                    landmarkMaterial = material;
                    break;
                }
            }

            if (landmarkMaterial != null)
                break;
        }

        // Uses a shader property literally named Color when the material has one; otherwise it
        // sets Material.color.
        if(landmarkMaterial != null)
        {
            if(landmarkMaterial.HasProperty("Color"))
            {
                landmarkMaterial.SetColor("Color", ComUtils.GetLandMarkColor(colorIndex));
            }
            else
            {
                landmarkMaterial.color = ComUtils.GetLandMarkColor(colorIndex);
            }
        }
    }
}
