/*
 * Shows either an animated emoticon or a text bubble at a player's seat, and hides both after a
 * fixed play time. Show stops any pending hide timer and resets the previously active object, then
 * picks a path: index -1 selects text and any other index an animation. Each path sets flip,
 * anchors and position for the seat, activates one backboard and the chosen object, and starts
 * Action on CoroutineManager. Action waits, calls Reset and deactivates this object. OnDisable
 * runs the same cleanup, so disabling the object also cancels a pending timer.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

public sealed class GameUI_EmoticonNew : MonoBehaviour
{
    [System.Serializable]
    public sealed class AnimationEmoticon
    {
        /// <summary>
        /// 전체 Animation Emoticon을 포함한 Parent
        /// </summary>
        public Transform transform;
        /// <summary>
        /// 배경 백보드
        /// </summary>
        public UISprite uiSpriteBackboard;
    }

    [System.Serializable]
    public sealed class TextEmoticon
    {
        /// <summary>
        /// 텍스트 Emoticon Parent
        /// </summary>
        public Transform transform;
        /// <summary>
        /// 배경 백보드
        /// </summary>
        public UISprite uiSpriteBackboard;
        /// <summary>
        /// 텍스트
        /// </summary>
        public UILabel uiLabel;
    }


    /// <summary>
    /// Seconds passed to Action: 1.5 for animated emoticons, 2.5 for text bubbles.
    /// </summary>
    public const float AnimationEmoticonPlayTimeDefault = 1.5f;

    public const float TextEmoticonPlayTimeDefault = 2.5f;



    public AnimationEmoticon animationEmoticon;
    public TextEmoticon textEmoticon;

    /// <summary>
    /// locatorNormal is the default position. locatorForToAvoidDiceGui is used only for seat 3
    /// (after the four-player swap) while the dice button is active in the hierarchy.
    /// </summary>
    public Transform locatorNormal;
    public Transform locatorForToAvoidDiceGui;

    /// <summary>
    /// Animated emoticons by index. The last element also serves as the object activated for text
    /// bubbles.
    /// </summary>
    [SerializeField]
    private GameObject[] emoticons;




    private GameObject activeEmoticon;


    /// <summary>
    /// Started on CoroutineManager rather than on this component, so deactivating this object does
    /// not stop it by itself. ClearCoroutine stops it explicitly.
    /// </summary>
    private Coroutine coroutine;


    /// <summary>
    /// Voice clip keys looked up by the same index as emoticons, for animated emoticons only.
    /// </summary>
    private readonly string[] SoundKies = new string[]
    {
        "Emoticon_Hi",
        "Emoticon_Fighting",
        "Emoticon_Vexing",
        "Emoticon_Tears",
        "Emoticon_Aggro",
        "Emoticon_Speed"
    };

    private void Awake()
    {

    }

    /// <summary>
    /// Because the timer lives on CoroutineManager, it is stopped here so that a later Action
    /// cannot hide a display shown after this object is re-enabled.
    /// </summary>
    private void OnDisable()
    {
        ClearCoroutine();

        Reset();
    }

    public void Show(int emotionIndex, int location, string message)
    {
        // Stops the previous timer first so it cannot hide the emoticon about to be shown, then
        // clears the old active object and both backboards.
        ClearCoroutine();

        Reset();




        // An index at or past emoticons.Length hides this object and shows nothing. Index -1
        // passes this check and takes the text path.
        if (emotionIndex >= this.emoticons.Length)
        {
            gameObject.SetActive(false);
            return;
        }


        gameObject.SetActive(true);

        // AnimationEmoticon
        if (emotionIndex != -1)
        {
            ShowAnimationEmoticon(emotionIndex, location);
        }
        // TextEmoticon
        else
        {
            ShowTextEmoticon(emotionIndex, location, message);
        }
    }

    private void ShowAnimationEmoticon(int emotionIndex, int location)
    {
        // 위치 및 회전 보정
        ModifyAnimationEmoticonLocation(location);




        activeEmoticon = emoticons[emotionIndex];
        this.animationEmoticon.uiSpriteBackboard.gameObject.SetActive(true);
        this.textEmoticon.uiSpriteBackboard.gameObject.SetActive(false);
        activeEmoticon.SetActive(true);





        // 사운드 출력
        {
            // The index goes into SoundKies without a bounds check, so it must also lie within its
            // six keys.
            var kies = SoundKies[emotionIndex];

            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(kies, SoundInfoData.SoundType.VOICE);
        }




        coroutine = CoroutineManager.Instance.StartCoroutine(Action(AnimationEmoticonPlayTimeDefault));
    }

    private void ShowTextEmoticon(int emotionIndex, int location, string message)
    {
        // 위치 및 회전 보정
        ModifyTextEmoticonLocation(location);



        // Text bubbles use the last emoticons element whatever emotionIndex is; it is -1 on this
        // path.
        activeEmoticon = emoticons[this.emoticons.Length - 1];
        this.animationEmoticon.uiSpriteBackboard.gameObject.SetActive(false);
        this.textEmoticon.uiSpriteBackboard.gameObject.SetActive(true);
        this.textEmoticon.uiLabel.text = message;
        activeEmoticon.SetActive(true);





        coroutine = CoroutineManager.Instance.StartCoroutine(Action(TextEmoticonPlayTimeDefault));
    }

    /// <summary>
    /// Every reference is null-checked, so this also runs from OnDisable before any Show, when
    /// activeEmoticon is still null.
    /// </summary>
    private void Reset()
    {
        if (activeEmoticon != null)
        {
            if (activeEmoticon.activeSelf == true)
            {
                activeEmoticon.SetActive(false);
            }
            activeEmoticon = null;
        }

        if (animationEmoticon != null && animationEmoticon.uiSpriteBackboard != null && animationEmoticon.uiSpriteBackboard.gameObject.activeSelf == true)
        {
            animationEmoticon.uiSpriteBackboard.gameObject.SetActive(false);
        }

        if (textEmoticon != null && textEmoticon.uiSpriteBackboard != null && textEmoticon.uiSpriteBackboard.gameObject.activeSelf == true)
        {
            textEmoticon.uiSpriteBackboard.gameObject.SetActive(false);
        }
    }

    private void ClearCoroutine()
    {
        if (coroutine != null)
        {
            CoroutineManager.Instance.StopCoroutine(coroutine);
            coroutine = null;
        }
    }


    /// <summary>
    /// In four-player games seats 2 and 3 swap before the flip is chosen. The swapped value also
    /// decides the dice-button adjustment below.
    /// </summary>
    private void ModifyAnimationEmoticonLocation(int location)
    {
        if (GameController.Instance.PlayerCount == 4)
        {
            if (location == 2)
            {
                location = 3;
            }
            else if (location == 3)
            {
                location = 2;
            }
        }

        switch (location)
        {
            case 0: this.animationEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Nothing; break;
            case 1: this.animationEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Horizontally; break;
            case 2: this.animationEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Vertically; break;
            case 3: this.animationEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Both; break;
        }

        // 주사위 UI 가 활성화 중이면 약간의 위치 보정. 100% 의 정답은 아님.
        if (location == 3)
        {
            // Only the swapped seat 3 moves to the alternate locator, and only while the dice
            // button is active in the hierarchy; every other seat uses locatorNormal.
            if (SingletonGO<DiceMGR>.Instance.diceBtnUI.Btn_Dice.gameObject.activeInHierarchy == true)
            {
                this.animationEmoticon.transform.position = this.locatorForToAvoidDiceGui.transform.position;
            }
            else
            {
                this.animationEmoticon.transform.position = this.locatorNormal.transform.position;
            }
        }
        // 위치 보정
        else
        {
            this.animationEmoticon.transform.position = this.locatorNormal.transform.position;
        }
    }

    private void ModifyTextEmoticonLocation(int location)
    {
        if (GameController.Instance.PlayerCount == 4)
        {
            if (location == 2)
            {
                location = 3;
            }
            else if (location == 3)
            {
                location = 2;
            }
        }

        // Seats 0 and 1 use anchors -21/53 and seats 2 and 3 use -41/20. The label pivot follows
        // the horizontal flip: Left for 0 and 2, Right for 1 and 3. Values outside 0 to 3 leave
        // flip, anchors and pivot unchanged.
        switch (location)
        {
            case 0:
                this.textEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Nothing;

                this.textEmoticon.uiSpriteBackboard.bottomAnchor.absolute = -21; // 아래
                this.textEmoticon.uiSpriteBackboard.topAnchor.absolute = 53;    // 위

                this.textEmoticon.uiLabel.pivot = UIWidget.Pivot.Left;
                break;
            case 1:
                this.textEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Horizontally;

                this.textEmoticon.uiSpriteBackboard.bottomAnchor.absolute = -21; // 아래
                this.textEmoticon.uiSpriteBackboard.topAnchor.absolute = 53;    // 위

                this.textEmoticon.uiLabel.pivot = UIWidget.Pivot.Right;
                break;
            case 2:
                this.textEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Vertically;

                this.textEmoticon.uiSpriteBackboard.bottomAnchor.absolute = -41; // 아래
                this.textEmoticon.uiSpriteBackboard.topAnchor.absolute = 20;     // 위

                this.textEmoticon.uiLabel.pivot = UIWidget.Pivot.Left;
                break;
            case 3:
                this.textEmoticon.uiSpriteBackboard.flip = UIBasicSprite.Flip.Both;

                this.textEmoticon.uiSpriteBackboard.bottomAnchor.absolute = -41; // 아래
                this.textEmoticon.uiSpriteBackboard.topAnchor.absolute = 20;     // 위

                this.textEmoticon.uiLabel.pivot = UIWidget.Pivot.Right;
                break;
        }

        // 주사위 UI 가 활성화 중이면 약간의 위치 보정. 100% 의 정답은 아님.
        if (location == 3)
        {
            if (SingletonGO<DiceMGR>.Instance.diceBtnUI.Btn_Dice.gameObject.activeInHierarchy == true)
            {
                this.textEmoticon.transform.position = this.locatorForToAvoidDiceGui.transform.position;
            }
            else
            {
                this.textEmoticon.transform.position = this.locatorNormal.transform.position;
            }
        }
        // 위치 보정
        else
        {
            this.textEmoticon.transform.position = this.locatorNormal.transform.position;
        }
    }

    /// <summary>
    /// Deactivating this object at the end also runs OnDisable, which drops the stored coroutine
    /// handle and calls Reset again with nothing left active.
    /// </summary>
    private IEnumerator Action(float time)
    {
        yield return new WaitForSeconds(time);

        Reset();

        gameObject.SetActive(false);
    }
}
