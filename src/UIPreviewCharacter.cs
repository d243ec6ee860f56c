/*
 * Manages a set of preview characters, of which only one is selected at a time. Each instance adds
 * itself to a static list on Awake and removes itself on OnDestroy. The static LateUpdate, called
 * from outside with a camera, raycasts a mouse release against each character's box collider and
 * selects the first hit. Select plays a scale-up and happy animation on the target and places its
 * select root by slot. It also returns every other selected character to idle and hides it.
 * Initialize must run first, because it adds the collider, spawns both shadow effects, and stores
 * the stat and select objects that Select and the Selected setter use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class UIPreviewCharacter : MonoBehaviour
{
    public int CharIdx { get; private set; }
    public int SlotIdx { get; private set; }
    public GameObject DeShadow { get; private set; }
    public GameObject Shadow { get; private set; }
    public GameObject StatInfo { get; private set; }
    public Transform SelectTransform { get; private set; }

    private BoxCollider boxCollider;
    private Animation animation;
    private UnityAction<UIPreviewCharacter> onSelected;
    [SerializeField]
    private bool selected;
    public bool Selected
    {
        set
        {
            // The callback runs before the shadows swap and before the field changes, so it still
            // reads the old Selected value.
            if (value == true && onSelected != null)
                onSelected(this);

            if (value)
            {
                this.DeShadow.SetActive(false);
                this.Shadow.SetActive(true);
            }
            else
            {
                this.DeShadow.SetActive(true);
                this.Shadow.SetActive(false);
            }
            selected = value;
        }
        get { return selected; }
    }

    private void Awake()
    {
        // The initial capacity is 4, but the list still grows past that.
        if (Characters == null)
            Characters = new List<UIPreviewCharacter>(4);
        Characters.Add(this);
    }

    private static List<UIPreviewCharacter> Characters = null;

    private void OnDestroy()
    {
        if (Characters != null)
            Characters.Remove(this);
    }

    public static void LateUpdate(Camera camera)
    {
        // Clicks are ignored while any view controller is on top or while NGUI is ignoring all
        // events.
        if (ViewControllerMGR.TopViewController != null || UICamera.ignoreAllEvents)
        {
            return;
        }
        
        if (Characters == null)
        {
            return;
        }        
        for (var i = 0; i < Characters.Count; ++i)
        {
            var item = Characters[i];
            // Characters that have not been initialized have no collider and are skipped.
            if (item.boxCollider == null)
            {
                continue;
            }

            if (Input.GetMouseButtonUp(0))
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The ray is tested up to 1000 units, and only the first character hit in list
                // order is selected.
                if (item.boxCollider.Raycast(ray, out hit, 1000.0f))
                {
                    Select(item);
                    break;
                }
            }
        }
    }

    private void Idle()
    {
        this.animation.CrossFade("idle", 0.2f);
    }

    private void Happy()
    {
        this.animation.CrossFade("happy", 0.2f);
    }

    IEnumerator SelectAnimation()
    {
        this.transform.DOScale(1.2f, 0.5f);
        Happy();
        // Waits to the end of the frame before polling whether the happy clip is still playing,
        // then returns to idle.
        yield return new WaitForEndOfFrame();
        while (this.animation.IsPlaying("happy"))
        {
            yield return null;
        }
        Idle();
    }

    public static void Select(UIPreviewCharacter target)
    {
        // Selecting a character that is already selected does nothing, so its animation is not
        // restarted.
        if (Characters == null || target.Selected == true)
        {
            return;
        }

        target.Selected = true;
        target.gameObject.SetActive(true);
        target.StatInfo.SetActive(true);
        // Stopping earlier coroutines keeps two SelectAnimation loops from running on the same
        // character.
        target.StopAllCoroutines();
        target.StartCoroutine(target.SelectAnimation());
        target.SelectTransform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        // Slot indexes outside 0 to 3 keep the select root's current position.
        switch (target.SlotIdx)
        {
            case 0:
                target.SelectTransform.localPosition = new Vector3(0f, 53f, 0f);
                break;
            case 1:
                target.SelectTransform.localPosition = new Vector3(25f, 25f, 0f);
                break;
            case 2:
                target.SelectTransform.localPosition = new Vector3(-25f, 25f, 0f);
                break;
            case 3:
                target.SelectTransform.localPosition = new Vector3(0f, 3f, 0f);
                break;
        }

        // Only characters that were selected get reset, which leaves the target as the only
        // selected character in the list.
        for (var i = 0; i < Characters.Count; ++i)
        {
            if (target == Characters[i])
            {
                continue;
            }

            if (Characters[i].Selected == true)
            {
                Characters[i].StopAllCoroutines();
                Characters[i].Idle();
                // Setting false does not call onSelected, which runs only for true.
                Characters[i].Selected = false;
                Characters[i].transform.DOScale(1.0f, 0.5f);
                Characters[i].gameObject.SetActive(false);
                Characters[i].StatInfo.SetActive(false);
                Characters[i].SelectTransform.localPosition = new Vector3(0f, 25f, 0f);
                Characters[i].SelectTransform.localScale = Vector3.one;
            }
        }
    }

    public void Initialize(int charIdx, int slotIdx, UnityAction<UIPreviewCharacter> onSelected, GameObject StatObj, Transform SelectRootTrans)
    {        
        this.onSelected = onSelected;        
        CharIdx = charIdx;
        SlotIdx = slotIdx;
        StatInfo = StatObj;
        SelectTransform = SelectRootTrans;
        this.animation = this.GetComponent<Animation>();

        // A trigger box 3 wide, 5 tall and 0 deep, centred 2.5 up, so it covers local y from 0 to
        // 5.
        this.boxCollider = this.gameObject.AddComponent<BoxCollider>();
        this.boxCollider.isTrigger = true;
        this.boxCollider.center = new Vector3(0f, 2.5f, 0f);
        this.boxCollider.size = new Vector3(3f, 5f, 0f);
        
        var DeShadowName = "fx_character_shadow_deselect";
        var DeSelectpath = UnityHelper.Utility.CombinePath("effect", DeShadowName);
        this.DeShadow = AssetBundleManagerExtensions.LoadAndInstantiate(DeSelectpath, DeShadowName, this.transform, true);
        this.DeShadow.transform.localEulerAngles = new Vector3(35f, 0f, 0f);
        this.DeShadow.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        this.DeShadow.transform.localPosition = new Vector3(0f, 0.1f, -1f);

        var ShadowName = "fx_character_shadow_select";
        var Selectpath = UnityHelper.Utility.CombinePath("effect", ShadowName);
        this.Shadow = AssetBundleManagerExtensions.LoadAndInstantiate(Selectpath, ShadowName, this.transform, true);
        this.Shadow.transform.localEulerAngles = new Vector3(35f, 0f, 0f);
        this.Shadow.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        this.Shadow.transform.localPosition = new Vector3(0f, 0.1f, -1f);
        // Starts hidden, so a new character looks unselected until Selected is set.
        this.Shadow.SetActive(false);

        // Hierarchy scaling makes particle effects follow the DOScale tweens on this transform.
        foreach (var particle in this.GetComponentsInChildren<ParticleSystem>(true))
        {
            var main = particle.main;
            main.scalingMode = ParticleSystemScalingMode.Hierarchy;
        }
    }
}
