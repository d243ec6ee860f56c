/*
 * Holds the tutorial's scene objects and plays their short-lived effects, coin flights and
 * on-screen counters. Most Show methods activate an object and start Deactive, which hides it
 * after a delay and then runs an optional callback. Board effects and 3D coins come from fixed
 * arrays, taking the first inactive element. Coin flights share activeMoneyList: a payment start
 * fills it as coins land on centre slots, and a later payment end flies those same coins away.
 * LoadAndInstantiate and Recycle keep a pool keyed by asset name, with Used holding handed-out
 * instances and Containers holding returned ones.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

[Persistent(false)]
public sealed class TutorialResource : MonoSingleton<TutorialResource>
{
    [SerializeField]
    private GameObject salaryObject;

    [SerializeField]
    private GameObject spaceStationObject;

    [SerializeField]
    private GameObject middleNoticeObject;

    [SerializeField]
    private GameObject halfNoticeObject;

    [SerializeField]
    private GameObject heroEffect;

    [SerializeField]
    private GameObject spawnHeroEffect;

    /// <summary>
    /// Supplies the centre slot positions, by coin index, where flying coins gather.
    /// </summary>
    [SerializeField]
    private MoveMoney moveMoeny;

    public GameObject SignRed = null;
    public GameObject SignRed2 = null;
    public GameObject TourYellow = null;
    public GameObject TourRed = null;
    public GameObject BuildingRed = null;
    public GameObject BuildingRed2 = null;
    public GameObject BuildingRed3 = null;
    public GameObject BuildingYellow = null;
    public GameObject Atlantis = null;
    public GameObject tourEffect = null;
    public GameObject GetHeroEffect = null;

    public UI_MoneyBalloon MoneyBalloon;
    public UI_MoneyBalloon MoneyBalloon2;
    public TutorialGoldKey HighWayGoldKey;
    public GameObject FirstSelect;
    public TutorialTrain Train = null;
    public TutorialChest Chest = null;
    public GameObject LineColor = null;
    public GameObject ColorWin = null;
    public GameObject PlayerBoard1 = null;
    public GameObject PlayerBoard2 = null;
    public UITutorialTurnGauge TurnGauge = null;
    public UITutorialResultCharacter ResultCharacter = null;
    public TutorialSpaceShipLauncher SpaceShipLauncher = null;
    public GameObject[] InGameMoneyList;
    public GameObject[] BoardEffectNormal;
    public GameObject[] BoardEffectCorner;
    public Transform MoenyTarget1;
    public Transform MoenyTarget2;
    public GameObject IndustrialRevolutionText;
    public GameObject ChanceColorEvent = null;
    public GameObject SpaceShipEvent = null;
    public TutorialVehicle ColumbiaVehicle;
    public TutorialVehicle SpaceShuttle;
    public GameObject ColumbiaVehicleBlockObj;
    public GameObject blockChangeAniObj;
    public GameObject ConcordBlockObj;
    public Animation concordAni;
    public UI_LandStepCounter[] StepCounters;

    /// <summary>
    /// Coins that have finished their flight to the centre, in landing order; replaced at the start
    /// of each centre flight and read by MoneyTarget.
    /// </summary>
    private List<GameObject> activeMoneyList = null;

    /// <summary>
    /// Per asset name, instances returned by Recycle and waiting to be handed out again by
    /// LoadAndInstantiate.
    /// </summary>
    public Dictionary<string, Queue<GameObject>> Containers = new Dictionary<string, Queue<GameObject>>();
    /// <summary>
    /// Per asset name, instances currently handed out by LoadAndInstantiate; Recycle searches these
    /// to find an instance's pool.
    /// </summary>
    private Dictionary<string, List<GameObject>> Used = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Starts these three objects hidden; nothing in this class activates them again, so other code
    /// must enable them.
    /// </summary>
    void Awake()
    {
        SpaceShuttle.gameObject.SetActive(false);
        blockChangeAniObj.SetActive(false);
        ConcordBlockObj.SetActive(false);
    }

    /// <summary>
    /// Uses the first inactive corner effect, so several effects can play at once, up to the array
    /// length; if every one is active, nothing is shown. The effect sits 0.1 above the target's
    /// origin and hides after 1.5 s.
    /// </summary>
    public void ShowCorner(Transform target)
    {
        for (int i = 0; i < BoardEffectCorner.Length; i++)
        {
            var effect = BoardEffectCorner[i];

            if (!effect.activeSelf)
            {
                effect.SetParent(target);
                effect.transform.localPosition = new Vector3(0.0f, 0.1f, 0f);
                effect.transform.localRotation = Quaternion.identity;
                effect.transform.localScale = Vector3.one;
                effect.SetActive(true);

                StartCoroutine(Deactive(effect, 1.5f));
                break;
            }
        }
    }

    /// <summary>
    /// Same as ShowCorner, but draws from the normal-tile effect array.
    /// </summary>
    public void ShowNormal(Transform target)
    {
        for (int i = 0; i < BoardEffectNormal.Length; i++)
        {
            var effect = BoardEffectNormal[i];

            if (!effect.activeSelf)
            {
                effect.SetParent(target);
                effect.transform.localPosition = new Vector3(0.0f, 0.1f, 0f);
                effect.transform.localRotation = Quaternion.identity;
                effect.transform.localScale = Vector3.one;
                effect.SetActive(true);

                StartCoroutine(Deactive(effect, 1.5f));
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when every coin in InGameMoneyList is active; callers skip that index.
    /// </summary>
    public GameObject GetMoney3D()
    {
        GameObject target = null;

        for (int i = 0; i < InGameMoneyList.Length; i++)
        {
            if (!InGameMoneyList[i].activeSelf)
            {
                target = InGameMoneyList[i];
                break;
            }
        }

        return target;
    }

    /// <summary>
    /// Plays the pickup sound, then launches count coins from start, 0.01 s apart, each tweening
    /// for 0.2 s to centre slot i. A coin joins activeMoneyList only when its tween completes.
    /// After all count coins have landed, it waits 0.5 s and calls onComplete.
    /// </summary>
    IEnumerator MoenyCenter(Vector3 start, int count, UnityAction onComplete)
    {
        MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("MONEY_GET", SoundInfoData.SoundType.FX);

        activeMoneyList = new List<GameObject>();

        for (int i = 0; i < count; i++)
        {
            var instance = GetMoney3D();

            if (instance == null)
            {
                continue;
            }

            instance.transform.position = start;
            instance.SetActive(true);

            var position = moveMoeny.GetCenterPosition(i);
            instance.transform.DOMove(position, 0.2f).OnComplete(() =>
            {
                activeMoneyList.Add(instance);
            });

            yield return new WaitForSeconds(0.01f);
        }

        // Waits until every launched coin's OnComplete has added it to the list.
        while (activeMoneyList.Count != count)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        onComplete?.Invoke();
    }

    /// <summary>
    /// Sends the coins gathered by the last centre flight to end, 0.01 s apart, taking the
    /// last-landed coin first, and hides each one on arrival. If no centre flight has run yet, the
    /// list is null, and it only waits 0.5 s before calling back.
    /// </summary>
    IEnumerator MoneyTarget(Vector3 end, UnityAction onComplete)
    {
        MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("MONEY_GET", SoundInfoData.SoundType.FX);

        if (activeMoneyList != null)
        {
            for (int i = 0; i < activeMoneyList.Count; i++)
            {
                var instance = activeMoneyList[activeMoneyList.Count - i - 1];
                instance.transform.DOMove(end, 0.2f).OnComplete(() =>
                {
                    instance.SetActive(false);
                });

                yield return new WaitForSeconds(0.01f);
            }
        }

        yield return new WaitForSeconds(0.5f);

        onComplete?.Invoke();
    }

    /// <summary>
    /// Does MoenyCenter and MoneyTarget in a single coroutine: gather at the centre slots, pause
    /// 0.5 s, then fly every coin to end.
    /// </summary>
    IEnumerator MoenyCenter(Vector3 start, Vector3 end, int count, UnityAction onComplete)
    {
        MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("MONEY_GET", SoundInfoData.SoundType.FX);

        activeMoneyList = new List<GameObject>();

        for (int i = 0; i < count; i++)
        {
            var instance = GetMoney3D();

            if (instance == null)
            {
                continue;
            }

            instance.transform.position = start;
            instance.SetActive(true);

            var position = moveMoeny.GetCenterPosition(i);
            instance.transform.DOMove(position, 0.2f).OnComplete(() =>
            {
                activeMoneyList.Add(instance);
            });

            yield return new WaitForSeconds(0.01f);
        }

        while (activeMoneyList.Count != count)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < activeMoneyList.Count; i++)
        {
            var instance = activeMoneyList[activeMoneyList.Count - i - 1];
            instance.transform.DOMove(end, 0.2f).OnComplete(() =>
            {
                instance.SetActive(false);
            });

            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(0.5f);

        onComplete?.Invoke();
    }

    /// <summary>
    /// The coin count comes from a table lookup on the amount. This only gathers coins at the
    /// centre; SetPaymentEnd later sends those same coins away.
    /// </summary>
    public void SetPaymentStart(Vector3 start, long money, UnityAction onComplete)
    {
        var count = TableMGR.Instance.MoneyMoveCountInfoData.GetCount(money);
        StartCoroutine(MoenyCenter(start, count, onComplete));
    }

    public void SetPaymentEnd(Vector3 start, UnityAction onComplete)
    {
        StartCoroutine(MoneyTarget(start, onComplete));
    }

    /// <summary>
    /// Coins rise from start, gather at the centre, then fly to the world point (0, 20, 0).
    /// </summary>
    public void SetToll(Vector3 start, long money, UnityAction onComplete = null)
    {
        var count = TableMGR.Instance.MoneyMoveCountInfoData.GetCount(money);
        StartCoroutine(MoenyCenter(start, Vector3.up * 20.0f, count, onComplete));
    }

    /// <summary>
    /// The reverse of SetToll: coins enter from (0, 20, 0), gather, then fly to end.
    /// </summary>
    public void SetSalary(Vector3 end, long money, UnityAction onComplete)
    {
        var count = TableMGR.Instance.MoneyMoveCountInfoData.GetCount(money);
        StartCoroutine(MoenyCenter(Vector3.up * 20.0f, end, count, onComplete));
    }

    /// <summary>
    /// On the first request for an asset name, it creates that name's queue and Used list and loads
    /// a fresh instance. On later requests it reuses a recycled instance, reset to the parent's
    /// origin with identity rotation and unit scale, or loads a new one if none is waiting. Each
    /// returned instance is recorded in Used. The pool is keyed by asset name only, so identical
    /// names from different bundles share one pool.
    /// </summary>
    public GameObject LoadAndInstantiate(string assetBundleName, string assetName, Transform parent, bool active)
    {
        GameObject go = null;
        Queue<GameObject> queue = null;
        if (!Containers.TryGetValue(assetName, out queue))
        {
            queue = new Queue<GameObject>();

            Containers.Add(assetName, queue);

            go = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, parent, active);
            // Recycle finds the return queue by instance.name, so the name given here must match
            // the Containers key.
            go.SetName(assetName);

            Used.Add(assetName, new List<GameObject>() { go});
        }
        else
        {
            List<GameObject> list = null;
            Used.TryGetValue(assetName, out list);

            if (queue.Count > 0)
            {
                go = queue.Dequeue();

                go.SetParent(parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            else
            {
                go = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, parent, active);
                go.SetName(assetName);
            }

            list.Add(go);
        }

        // Applies the requested active state to reused instances as well as new ones.
        go.SetActive(active);

        return go;
    }

    /// <summary>
    /// Searches every Used list for the instance. If found, it hides the instance, moves it under
    /// this object and shifts it from Used into its name's queue. Instances that LoadAndInstantiate
    /// never handed out are left untouched.
    /// </summary>
    public void Recycle(GameObject instance)
    {
        var enumerator = Used.GetEnumerator();
        while (enumerator.MoveNext())
        {
            for (int i = 0; i < enumerator.Current.Value.Count; i++)
            {
                if (enumerator.Current.Value[i] == instance)
                {
                    instance.SetActive(false);
                    instance.SetParent(transform);

                    enumerator.Current.Value.Remove(instance);

                    Queue<GameObject> queue = null;
                    if (Containers.TryGetValue(instance.name, out queue))
                    {
                        queue.Enqueue(instance);
                    }

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Index 0 selects the first balloon and any other value the second. The balloon follows target
    /// and hides after 2 s.
    /// </summary>
    public void ShowBalloon(int index, long money, int stringId, Transform target, Camera uiCamera)
    {
        var balloon = index == 0 ? MoneyBalloon : MoneyBalloon2;

        balloon.gameObject.SetActive(true);
        balloon.Set(money, stringId, null);

        StartCoroutine(FollowBalloon(balloon.gameObject, target, uiCamera));
        StartCoroutine(Deactive(balloon.gameObject, 2.0f));
    }

    /// <summary>
    /// Each frame, it projects a point 8 units above target through the main camera to the screen,
    /// then into UI camera space. The Vector2 cast drops the depth, so the conversion uses z 0. The
    /// loop ends on the first frame after the balloon has been hidden.
    /// </summary>
    IEnumerator FollowBalloon(GameObject balloon, Transform target, Camera uiCamera)
    {
        while (true)
        {
            yield return null;

            var point = (Vector2)Camera.main.WorldToScreenPoint(target.position + Vector3.up * 8f);
            var position = uiCamera.ScreenToWorldPoint((Vector3)point);

            balloon.transform.position = position;

            if (!balloon.activeSelf)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Shows the salary object for time seconds, then runs callback.
    /// </summary>
    public void ShowSalary(float time, UnityAction callback = null)
    {
        salaryObject.SetActive(true);

        StartCoroutine(Deactive(salaryObject, time, callback));
    }

    /// <summary>
    /// Only activates the train; TutorialTrain plays its idle clip when it starts.
    /// </summary>
    public void ShowIndustrialRevolution()
    {
        Train.gameObject.SetActive(true);
    }

    public void ShowHeroEffect(bool visible)
    {
        heroEffect.SetActive(visible);
    }

    public void ShowLineColor()
    {
        LineColor.SetActive(true);

        StartCoroutine(Deactive(LineColor, 2.0f));
    }

    /// <summary>
    /// ShowSpaceStation, ShowMiddleNotice, ShowHalfNotice and ShowSpawnEffect all show their object
    /// for time seconds, then hide it and run callback.
    /// </summary>
    public void ShowSpaceStation(float time, UnityAction callback)
    {
        spaceStationObject.SetActive(true);

        StartCoroutine(Deactive(spaceStationObject, time, callback));
    }

    public void ShowMiddleNotice(float time, UnityAction callback)
    {
        middleNoticeObject.SetActive(true);

        StartCoroutine(Deactive(middleNoticeObject, time, callback));
    }

    public void ShowHalfNotice(float time, UnityAction callback)
    {
        halfNoticeObject.SetActive(true);

        StartCoroutine(Deactive(halfNoticeObject, time, callback));
    }

    public void ShowSpawnEffect(float time, UnityAction callback)
    {
        spawnHeroEffect.SetActive(true);

        StartCoroutine(Deactive(spawnHeroEffect, time, callback));
    }

    /// <summary>
    /// Each call loads a new unparented instance outside the LoadAndInstantiate pool; after 3 s it
    /// is only deactivated.
    /// </summary>
    public void CreateTollUp(Vector3 position)
    {
        var assetName = "fx_toll_up";
        var assetBundleName = Utility.CombinePath("effect", assetName);

        var instance = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, null, true);
        instance.transform.position = position;
        StartCoroutine(Deactive(instance, 3.0f));
    }

    /// <summary>
    /// Same pattern as CreateTollUp, using the siren effect.
    /// </summary>
    public void CreateSiren(Vector3 position)
    {
        var assetName = "fx_siren_l";
        var assetBundleName = Utility.CombinePath("effect", assetName);

        var instance = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, null, true);
        instance.transform.position = position;
        StartCoroutine(Deactive(instance, 3.0f));
    }

    public void ActionIndustrialRevolution()
    {
        IndustrialRevolutionText.gameObject.SetActive(true);
        StartCoroutine(Deactive(IndustrialRevolutionText.gameObject, 2.0f));
    }

    /// <summary>
    /// With time 0 or less there is no wait, so the target hides and the callback runs before
    /// StartCoroutine returns.
    /// </summary>
    IEnumerator Deactive(GameObject target, float time, UnityAction callback = null)
    {
        if (time > 0.0f)
        {
            yield return new WaitForSeconds(time);
        }

        target.SetActive(false);

        callback?.Invoke();
    }

    /// <summary>
    /// Places counters over the blocks 2, 3, and so on, steps past startBlock. The first index
    /// wraps once past the block count: with a count of 32 and startBlock.Index 31, index becomes
    /// 33 - 32 = 1.
    /// </summary>
    public void ShowStepCounter(Camera uiCamera, TutorialBlock startBlock)
    {
        var index = startBlock.Index + 2;

        if (index >= MonoSingleton<TutorialBlockManager>.Instance.Count)
        {
            index = index - MonoSingleton<TutorialBlockManager>.Instance.Count;
        }

        for (int i = 0; i < StepCounters.Length; i++)
        {
            var temp = MonoSingleton<TutorialBlockManager>.Instance[index + i];

            // The counter is offset toward one side of the tile, depending on which run of block
            // indices it is in. Index 0 and 9-31, apart from 16-23, shift +3 on x; 1-8 shift -3 on
            // z; 16-23 shift +3 on z. Any other index gets no offset. For example, index 20 gets
            // (0, 0.2, 3).
            var onset = Vector3.zero;
            if (temp.Index == 0)
            {
                onset = new Vector3(3f, 0.2f, 0f);
            }
            else if (temp.Index >= 1 && temp.Index <= 8)
            {
                onset = new Vector3(0f, 0.2f, -3f);
            }
            else if (temp.Index >= 9 && temp.Index <= 15)
            {
                onset = new Vector3(3f, 0.2f, 0f);
            }
            else if (temp.Index >= 16 && temp.Index <= 23)
            {
                onset = new Vector3(0f, 0.2f, 3f);
            }
            else if (temp.Index >= 24 && temp.Index <= 31)
            {
                onset = new Vector3(3f, 0.2f, 0f);
            }

            var point = (Vector2)Camera.main.WorldToScreenPoint(temp.transform.position + onset);
            var position = uiCamera.ScreenToWorldPoint((Vector3)point);

            // The label i + 2 matches the block's distance from startBlock, since block index + i
            // was used above.
            StepCounters[i].ShowUI(i + 2);
            StepCounters[i].transform.position = position;
            StepCounters[i].gameObject.SetActive(true);
        }
    }

    public void HideStepCounter()
    {
        for (int i = 0; i < StepCounters.Length; i++)
        {
            StepCounters[i].gameObject.SetActive(false);
        }
    }
}
