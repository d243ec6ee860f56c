/*
 * Fades the title, description and icon widgets in or out by stepping their alpha once per frame
 * in a coroutine, and destroys the GameObject after a fade-out. FadeIn collects the widgets and
 * zeroes them; FadeOut reuses that list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;



public class ObjectFader : MonoBehaviour
{
    public UILabel Title;
    public UILabel Description;
    public UISprite Icon;

    private List<UIWidget>	Widgets;

    private const float	ALPHA_ACC_IN = 0.05f;
    private const float	ALPHA_ACC_OUT = -0.05f;
    private float		m_fAcc;
    private Coroutine	m_Fade;

    /// <summary>
    /// Moves each alpha 0.05 toward 1 when m_fAcc is positive, otherwise toward 0, and returns true
    /// once every widget has arrived; a full fade takes about 20 calls.
    /// </summary>
    private bool DoChangeAlpha()
    {
        if( m_fAcc == 0f )
            return true;

        // Reached when FadeOut runs before any FadeIn, so the fade ends at once.
        if( Widgets == null )
            return true;

        bool bFinished = true;
        
        float fDest = ( m_fAcc > 0f ) ? 1f : 0f;
        foreach( UIWidget _Widget in Widgets )
        {
            if( _Widget.alpha != fDest )
            {
                // Clamping stops the final step from overshooting, so alpha can equal fDest
                // exactly.
                _Widget.alpha = Mathf.Clamp( _Widget.alpha + m_fAcc, 0f, 1f );
                bFinished = false;
            }
        }

        if( bFinished )
            m_fAcc = 0f;

        return bFinished;
    }


    protected void FadeIn()
    {
        Widgets = new List<UIWidget>() { Title, Description, Icon };
        // Unassigned fields are dropped, so later loops never touch null.
        Widgets.RemoveAll( (UIWidget _item) => _item == null );
        foreach( UIWidget _Widget in Widgets )
            _Widget.alpha = 0f;

        if( m_Fade != null )
            StopCoroutine( m_Fade );
        m_Fade = StartCoroutine( ProcFade( ALPHA_ACC_IN, false ) );
    }


    protected void FadeOut()
    {
        if( m_Fade != null )
            StopCoroutine( m_Fade );
        m_Fade = StartCoroutine( ProcFade( ALPHA_ACC_OUT, true ) );
    }


    /// <summary>
    /// Both fades write the shared m_fAcc, so starting one stops the fade still running and
    /// only the latest fade drives the widgets and decides whether the object is destroyed.
    /// </summary>
    private IEnumerator ProcFade( float _acc, bool _bDestroy )
    {
        m_fAcc = _acc;

        while( !DoChangeAlpha() )
            yield return null;

        if( _bDestroy )
            Destroy( this.gameObject );
    }
}
