/*
 * Shows one emoticon over a player's seat for a fixed time and then hides itself. Show stores the
 * index and location, hides any emoticon still showing, stops the running ProcShow and starts a
 * new one. ProcShow swaps seats 2 and 3 in four-player games and flips the matching back border by
 * seat. It then activates the emoticon, waits for its Animator or fades a panel, plays a voice
 * clip and waits. Finally it deactivates the emoticon and this object.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public sealed class GameUI_Emoticon : MonoBehaviour
{
   

    /// <summary>
    /// Emoticons, BackBorders and SoundId share one index. Indices at or past animatorList.Length
    /// map into panels at index minus animatorList.Length.
    /// </summary>
    public Transform[] Emoticons;
    public UISprite[] BackBorders;

    [SerializeField]
    private Animator[] animatorList;
    [SerializeField]
    private UIPanel[] panels;


    /// <summary>
    /// Handle of the running ProcShow, kept so that a new Show can stop it before starting another.
    /// A stopped run never reaches its own hide step, so Show hides the previous emoticon itself.
    /// </summary>
    private IEnumerator coShowEmoticon;

    private int emoitionIndex;
    private int location;

    private GameObject currentEmoticon;

    private readonly string[] SoundId = { "Emoticon_Hi", "Emoticon_Fighting", "Emoticon_Vexing", "Emoticon_Tears", "Emoticon_Aggro", "Emoticon_Speed" };

    public void Show(int emoitionIndex, int location)
    {
        this.emoitionIndex = emoitionIndex;
        this.location = location;

        if (currentEmoticon != null)
        {
            currentEmoticon.SetActive(false);
        }
        currentEmoticon = null;

        // Returns before activating anything, so missing border or panel arrays leave the object
        // as it was, with no emoticon shown.
        if (BackBorders == null || panels == null)
        {
            return;
        }

        gameObject.SetActive(true);

        if (coShowEmoticon != null)
        {
            StopCoroutine(coShowEmoticon);
        }

        coShowEmoticon = ProcShow();
        StartCoroutine(coShowEmoticon);
    }

    private IEnumerator ProcShow()
    {
        if (emoitionIndex < 0 || Emoticons == null || emoitionIndex >= Emoticons.Length)
        {
            yield break;
        }


        // In four-player games seats 2 and 3 swap before the flip is chosen, so location 2 flips
        // both ways and location 3 flips vertically.
        if (GameController.Instance.PlayerCount == 4)
        {
            if (this.location == 2)
            {
                this.location = 3;
            }
            else if(this.location == 3)
            {
                this.location = 2;
            }
        }

        UISprite back = BackBorders[emoitionIndex];
        switch (this.location)
        {
            case 0: back.flip = UIBasicSprite.Flip.Nothing; break;
            case 1: back.flip = UIBasicSprite.Flip.Horizontally; break;
            case 2: back.flip = UIBasicSprite.Flip.Vertically; break;
            case 3: back.flip = UIBasicSprite.Flip.Both; break;
        }

        currentEmoticon = Emoticons[emoitionIndex].gameObject;
        currentEmoticon.SetActive(true);

        UIPanel targetPanel = null;
        Tween targetTween = null;


        // Example: with 4 animators and index 5, there is no animator wait, and panels[1] fades in
        // over 0.5s, then fades out after a 2s delay.
        if (animatorList.Length > emoitionIndex)
        {
            Animator animator = animatorList[emoitionIndex];

            yield return new WaitUntil(() =>
            {
                bool isInitialized = true;
                return animator.isInitialized == isInitialized;
            });
        }
        else
        {
            var idx = emoitionIndex - animatorList.Length;
            targetPanel = panels[idx];
        }

        if (targetPanel != null)
        {
            ComUtils.TweenAlpha(targetPanel, 1f, 0.5f);
            targetTween = ComUtils.TweenAlpha(targetPanel, 0f, 0.5f, 2f);
        }

        if (emoitionIndex < SoundId.Length)
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(SoundId[emoitionIndex], SoundInfoData.SoundType.VOICE);
        }

        // The fade-out starts at 2s and lasts 0.5s, so it is still playing after this 2.25s wait;
        // the next wait covers the rest of it.
        yield return new WaitForSeconds(2.25f);

        if (targetTween != null)
        {
            yield return new WaitUntil(() => !targetTween.IsPlaying());
        }

        if (targetPanel != null)
        {
            targetPanel.alpha = 0f;
        }

        currentEmoticon.SetActive(false);
        currentEmoticon = null;

        gameObject.SetActive(false);
    }

}
