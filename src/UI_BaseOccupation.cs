/*
 * Displays a rate in the description label through a formatted string from the string manager,
 * then destroys its own game object one second after starting.
 */
using System.Collections;
using UnityEngine;

public class UI_BaseOccupation : MonoBehaviour
{
    public  UILabel         Description;

    private int             m_nRate = 0;    
    
    /// <summary>
    /// Call this before Start runs, since Start reads the rate only once; otherwise the label shows
    /// zero.
    /// </summary>
    public  void            Init(int _rate)
    {
        m_nRate = _rate; 
    }
    
    void                    Start()
    {
        if(Description != null)
        {
            string strDesc = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 252);
            if(!string.IsNullOrEmpty(strDesc))
            {
                Description.text = string.Format(strDesc, m_nRate);
            }
        }
        
        StartCoroutine(ProcOnUpdate());
    }
    
    IEnumerator             ProcOnUpdate()
    {
        yield return new WaitForSeconds(1.0f);

        GameObject.Destroy(this.gameObject);
    }
}
