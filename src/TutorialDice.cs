/*
 * Spawns two 3D dice from asset bundles, throws them from a start position with a movement tween
 * and a numbered roll clip, then gathers them into a front view and resets them. One of the
 * CreateDice overloads must run first. The int form reads the dice table records that effects, the
 * image effect and the sound depend on. The string form loads models by name and uses any
 * resDiceInfo set earlier. Every CreateDice call appends two dice, and Action, Choice and
 * FrontView address them by list index. Recycle hides the dice and restores the scale for the next
 * throw.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client;
using Global = dalmeTra.BlueMarbleM.Client.Global;

public sealed class TutorialDice : MonoBehaviour
{
    [SerializeField] private Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// dices and animations are parallel lists: animations[i] is the roll Animation of dices[i].
    /// </summary>
    private List<GameObject> dices = new List<GameObject>();    
    private List<Animation> animations = new List<Animation>();

    /// <summary>
    /// Per-die effects indexed like dices; CreateEffect reactivates an existing entry rather than
    /// loading it again.
    /// </summary>
    private List<GameObject> diceEffects = new List<GameObject>();
    private List<GameObject> groundEffects = new List<GameObject>();
    private GameObject imageEffect = null;

    private CDiceInfo diceInfo = null;
    private CResDIceInfo resDiceInfo = null;

    public void SetStartPosition(Vector3 startPosition)
    {
        this.startPosition = startPosition;
    }

    public Vector3 GetStartPosition()
    {
        return startPosition;
    }

    public string GetIconAssetName()
    {
        if (resDiceInfo != null)
        {
            return resDiceInfo.DiceModelPrefab;
        }

        return string.Empty;
    }

    /// <summary>
    /// Loads synchronously, then yields once, so a caller's coroutine resumes on the next frame.
    /// Effects are created here only if resDiceInfo was set before.
    /// </summary>
    public IEnumerator CreateDice(string assetName)
    {
        GameObject dice = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("dice3d", assetName), assetName);
        animations.Add(dice.GetComponentInChildren<Animation>(true));
        dices.Add(dice);

        CreateEffect(0);

        dice.SetParent(transform);
        dice.SetActive(false);

        dice = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("dice3d", assetName), assetName);
        animations.Add(dice.GetComponentInChildren<Animation>(true));
        dices.Add(dice);

        CreateEffect(1);

        dice.SetParent(transform);
        dice.SetActive(false);

        yield return null;
    }

    /// <summary>
    /// diceInfo and resDiceInfo are used without null checks, so both table lookups must succeed.
    /// No effects are created here; Action creates them on the first throw.
    /// </summary>
    public IEnumerator CreateDice(int diceIndex)
    {
        diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
        resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
        string assetName = resDiceInfo.DiceModelPrefab;

        GameObject dice = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("dice3d", assetName), assetName);
        animations.Add(dice.GetComponentInChildren<Animation>(true));
        dices.Add(dice);
        dice.SetParent(transform);
        dice.SetActive(false);

        dice = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("dice3d", assetName), assetName);
        animations.Add(dice.GetComponentInChildren<Animation>(true));
        dices.Add(dice);
        dice.SetParent(transform);
        dice.SetActive(false);

        yield return null;
    }

    /// <summary>
    /// For each of the particle effect (DiceEffect[0]) and the ground effect (DiceEffect[1]), it
    /// reactivates the one already made for this die. Otherwise it loads the named effect onto the
    /// die when the name is non-empty and not "NONE", and resets its local transform so it sits at
    /// the die's origin.
    /// </summary>
    private void CreateEffect(int index)
    {
        if(resDiceInfo == null)
        {
            return;
        }

        //Particle
        if(diceEffects.Count > index)
        {
            diceEffects[index].SetActive(true);
        }
        else
        {
            string assetName = resDiceInfo.DiceEffect[0];
            if (!string.IsNullOrEmpty(assetName) && !assetName.Equals("NONE"))
            {
                GameObject effectObj = null;
                for (int i=0; i<dices[index].transform.childCount; ++i)
                {
                    Transform child = dices[index].transform.GetChild(i);
                    if(child.name.Equals("dice"))
                    {
                        string bundleName = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, assetName);
                        effectObj = AssetBundleManagerExtensions.LoadAndInstantiate(bundleName, assetName, dices[index].transform);
                        break;
                    }
                }

                if(effectObj == null)
                {
                    string bundleName = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, assetName);
                    effectObj = AssetBundleManagerExtensions.LoadAndInstantiate(bundleName, assetName, dices[index].transform);
                }
                effectObj.transform.localPosition = Vector3.zero;
                effectObj.transform.localScale = Vector3.one;
                effectObj.transform.localRotation = Quaternion.identity;
                diceEffects.Add(effectObj);
            }
        }

        //Ground
        if(groundEffects.Count > index)
        {
            groundEffects[index].SetActive(true);
        }
        else
        {
            string assetName = resDiceInfo.DiceEffect[1];
            if (!string.IsNullOrEmpty(assetName) && !assetName.Equals("NONE"))
            {
                string bundleName = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, assetName);
                GameObject effectObj = AssetBundleManagerExtensions.LoadAndInstantiate(bundleName, assetName, dices[index].transform);
                effectObj.transform.localPosition = Vector3.zero;
                effectObj.transform.localScale = Vector3.one;
                effectObj.transform.localRotation = Quaternion.identity;
                groundEffects.Add(effectObj);
            }
        }
    }

    /// <summary>
    /// Creates the image effect once, with no parent and at the world origin, and only reactivates
    /// it afterwards.
    /// </summary>
    private void CreateImageEffect()
    {
        if (imageEffect != null)
        {
            imageEffect.SetActive(true);
        }
        else if (resDiceInfo != null && !string.IsNullOrEmpty(resDiceInfo.DiceEffectImage) && !resDiceInfo.DiceEffectImage.Equals("NONE"))
        {
            string bundleName = Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, resDiceInfo.DiceEffectImage);
            imageEffect = AssetBundleManagerExtensions.LoadAndInstantiate(bundleName, resDiceInfo.DiceEffectImage);
            imageEffect.transform.position = Vector3.zero;
            imageEffect.transform.localScale = Vector3.one;
            imageEffect.transform.rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Index 0 also fires the image effect and the dice sound. The die restarts at startPosition
    /// and moves in world space over 1 s with OutCubic easing to a random spot: die 0 lands at x
    /// 0–3, z −4 to −3; die 1 lands at x 3–5, z 0–1. value picks the clip, so 6 plays dice3d_6.
    /// </summary>
    public void Action(int index, int value)
    {
        if(index == 0)
        {
            CreateImageEffect();
            if (resDiceInfo != null)
            {
                SoundManager.Instance.PlaySound(resDiceInfo.Sound, SoundInfoData.SoundType.FX);
            }
        }

        CreateEffect(index);

        Vector3 endValue = Vector2.zero;
        if (index == 0)
        {
            endValue = new Vector3(Random.Range(0.0f, 3.0f), 0.0f, Random.Range(-3.0f, -4.0f));
        }
        else if (index == 1)
        {
            endValue = new Vector3(Random.Range(3.0f, 5.0f), 0.0f, Random.Range(0.0f, 1.0f));
        }

        dices[index].transform.position = startPosition;
        dices[index].SetActive(true);
        dices[index].transform.DOMove(endValue, 1.0f).SetEase(Ease.OutCubic);

        if(animations[index].isPlaying)
        {
            animations[index].Stop();
        }

        string animString = string.Format("dice3d_{0}", value);
        animations[index].clip = animations[index].GetClip(animString);
        animations[index].Play();
    }

    /// <summary>
    /// Single-die throw of die 0 to a landing point chosen by the caller, without the image effect
    /// or the sound.
    /// </summary>
    public void Choice(int value, Vector3 endValue)
    {
        CreateEffect(0);

        dices[0].transform.position = startPosition;
        dices[0].SetActive(true);
        dices[0].transform.DOMove(endValue, 1.0f).SetEase(Ease.OutCubic);

        if (animations[0].isPlaying)
        {
            animations[0].Stop();
        }

        string animString = string.Format("dice3d_{0}", value);
        animations[0].clip = animations[0].GetClip(animString);
        animations[0].Play();
    }

    /// <summary>
    /// Scales the whole dice root to 1.3 and calls onComplete when that tween ends. Inactive dice
    /// are skipped. Active dice move in local space, on a double to (0,0,−4) and (4,0,0), otherwise
    /// to (−2,0,−2) and (2,0,2), and every index above 0 takes the second die's spot.
    /// </summary>
    public void FrontView(Vector3 euler, float duration, bool isDouble, UnityAction onComplete)
    {
        transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), duration).OnComplete(()=> 
        {
            if(onComplete != null)
            {
                onComplete();
            }
        });

        for (int index=0; index<dices.Count; ++index)
        {
            if(!dices[index].activeSelf)
            {
                continue;
            }

            if (index == 0)
            {
                if (isDouble)
                {
                    dices[index].transform.DOLocalMove(new Vector3(0.0f, 0.0f, -4.0f), duration);
                }
                else
                {
                    dices[index].transform.DOLocalMove(new Vector3(-2.0f, 0.0f, -2.0f), duration);
                }
            }
            else
            {
                if (isDouble)
                {
                    dices[index].transform.DOLocalMove(new Vector3(4.0f, 0.0f, 0.0f), duration);
                }
                else
                {
                    dices[index].transform.DOLocalMove(new Vector3(2.0f, 0.0f, 2.0f), duration);
                }
            }
            dices[index].transform.DOLocalRotate(euler, duration);
        }
    }

    /// <summary>
    /// Undoes FrontView's scale and rotations and hides the dice and the image effect. Effect
    /// objects stay on the dice for CreateEffect to reactivate.
    /// </summary>
    public void Recycle()
    {
        transform.localScale = Vector3.one;

        for (int i=0; i<dices.Count; ++i)
        {
            dices[i].transform.localRotation = Quaternion.identity;
            dices[i].SetActive(false);
        }

        if(imageEffect != null)
        {
            imageEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true while any die's roll clip is still playing, so callers can poll it until the
    /// throw settles.
    /// </summary>
    public bool IsAnimationPlaying()
    {
        for(int i=0; i<animations.Count; ++i)
        {
            if(animations[i].isPlaying)
            {
                return true;
            }
        }

        return false;
    }
}
