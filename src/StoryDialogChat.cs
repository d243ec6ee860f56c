/*
 * Dialogue box for story scripts. A line is shown on the left or the right with a character
 * picture, and an optional TypewriterEffect reveals it. Each skip click or back key first
 * completes a line still being typed; once nothing is typing it asks StoryScriptMGR for the next
 * script line.
 */
using UnityEngine;

public class StoryDialogChat : ViewController
{
    [SerializeField]
    GameObject      m_RootDialog = null;

    [SerializeField]
    GameObject      m_LeftRoot = null;
    [SerializeField]
    UILabel         m_LeftText = null;
    [SerializeField]
    UITexture       m_LeftTexture = null;

    [SerializeField]
    GameObject      m_RightRoot = null;
    [SerializeField]
    UILabel         m_RightText = null;
    [SerializeField]
    UITexture       m_RightTexture = null;

    TypewriterEffect leftTypewriterEffect;
    TypewriterEffect rightTypewriterEffect;

    UIPanel leftPanel;
    UIPanel rightPanel;

    // Use this for initialization
    void Start ()
    {
        // Turns on the inherited back-key handling; BackButton below routes the key to the same
        // skip logic as a click.
        AllowBackKey = true;
    }

    public void EnableDialog(bool show)
    {
        m_RootDialog.SetActive(show);
    }

    /// <summary>
    /// Only one side is visible at a time: showing a line on one side hides the other side's root.
    /// </summary>
    public void SetText(string text, Texture character, bool isLeft)
    {
        if (leftPanel == null)
        {
            leftPanel = m_LeftRoot.GetComponent<UIPanel>();
        }

        if(rightPanel == null)
        {
            rightPanel = m_RightRoot.GetComponent<UIPanel>();
        }

        if (isLeft)
        {
            m_LeftRoot.SetActive(true);
            m_RightRoot.SetActive(false);

            m_LeftText.text = text;

            // A null texture keeps the picture already shown on that side.
            if(character != null)
            {
                m_LeftTexture.mainTexture = character;
                // Sizes the texture to its native pixel size. The left picture is drawn unflipped
                // and the right one mirrored horizontally.
                m_LeftTexture.MakePixelPerfect();
                m_LeftTexture.flip = UIBasicSprite.Flip.Nothing;
            }

            // The typewriter is looked up once and cached; a text without one simply appears all
            // at once.
            if (leftTypewriterEffect == null)
            {
                leftTypewriterEffect = m_LeftText.gameObject.GetComponent<TypewriterEffect>();
            }


            if (leftTypewriterEffect != null)
            {
                // Restarting the effect makes the new text type out from the beginning instead of
                // appearing at once.
                leftTypewriterEffect.ResetToBeginning();
            }
        }
        else
        {
            m_LeftRoot.SetActive(false);
            m_RightRoot.SetActive(true);

            m_RightText.text = text;

            if (character != null)
            {
                m_RightTexture.mainTexture = character;
                m_RightTexture.MakePixelPerfect();
                m_RightTexture.flip = UIBasicSprite.Flip.Horizontally;
            }

            if (rightTypewriterEffect == null)
            {
                rightTypewriterEffect = m_RightText.gameObject.GetComponent<TypewriterEffect>();
            }


            if (rightTypewriterEffect != null)
            {
                rightTypewriterEffect.ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// Completes typing instantly on whichever side is visible. It uses the typewriter cached by
    /// SetText, so SetText must have run for that side first.
    /// </summary>
    public void ShowAllText()
    {
        if(m_LeftRoot.activeSelf == true)
        {
            leftTypewriterEffect.Finish();
        }

        if (m_RightRoot.activeSelf == true)
        {
            rightTypewriterEffect.Finish();
        }
    }

    public void SkipCommandClick()
    {
        // Either side still typing means this click only completes the text; a further click
        // advances the script.
        if( (leftTypewriterEffect != null && leftTypewriterEffect.isActive) || (rightTypewriterEffect != null && rightTypewriterEffect.isActive) )
        {
            ShowAllText();
        }
        else
        {
            SingletonGO<StoryScriptMGR>.Instance.NextScript();
        }
    }

    protected override void BackButton()
    {
        SkipCommandClick();
    }

    /// <summary>
    /// Hands straight to StoryScriptMGR to skip the rest of the script, whatever is typing.
    /// </summary>
    public void SkipAllClick()
    {
        SingletonGO<StoryScriptMGR>.Instance.SkipAll();
    }
}
