/*
 * Shows a landmark's HP as a row of sprites floating over its block. SetHp stores a new value and
 * restarts a coroutine that waits, scales the widget up, turns on as many sprites as the HP, then
 * scales it back down and hides it. Update keeps the widget over the block through the UI camera
 * and destroys it once the block is gone or has no landmark.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityHelper;

public class UI_LandMarkHp : MonoBehaviour
{
    /// <summary>
    /// Sprite i is shown when i is less than the HP, so an HP of 2 with five sprites shows the
    /// first two.
    /// </summary>
    public List<UISprite> m_UIHp = new List<UISprite>();

    CBlock m_Land;
    int BeforeHp;

    /// <summary>
    /// World-space lift above the construct slot, applied before projecting to the screen.
    /// </summary>
    Vector3 m_vRevision = Vector3.up * 2.5f;
    Camera _uiCam;

    void Awake()
    {
        transform.localScale = Vector3.one * 0.01f;
    }

    public void Init(CBlock _land)
    {
        if (_land == null)
        {
            Destroy(gameObject);
            return;
        }

        transform.localScale = Vector3.one * 0.1f;

        m_Land = _land;
    }

    public void SetHp(int _hp, bool bForceView = false)
    {
        // BeforeHp starts at 0, so a first call with 0 shows nothing unless bForceView is set.
        if (!bForceView &&  BeforeHp == _hp)
        {
            return;
        }

        BeforeHp = _hp;

        gameObject.SetActive(true);

        // Stops the coroutine by name first, so a repeated call restarts the sequence instead of
        // running two in parallel.
        StopCoroutine("coHpFadeOut");
        StartCoroutine("coHpFadeOut");
    }

    void Update()
    {
        if (m_Land == null || !m_Land.IsHaveLandMark())
        {
            Destroy(gameObject);
        }
        else
        {
            if (_uiCam == null)
            {
                _uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
            }

            if (_uiCam != null)
            {
                // Projects slot 1 plus the offset through the game camera to screen pixels, then
                // back out through the UI camera. The widget is then re-parented under the UI
                // camera.
                Vector2 monitorPos = (Vector2)SingletonGO<CamMGR>.Instance.GetCurrentCam().WorldToScreenPoint(m_Land.GetConstructSlot(1).position + m_vRevision);
                Vector3 scrpos = _uiCam.ScreenToWorldPoint(monitorPos);

                gameObject.transform.parent = _uiCam.transform;
                gameObject.transform.position = scrpos;
            }
        }
    }

    IEnumerator coHpFadeOut()
    {
        Hashtable ht = new Hashtable();

        yield return new WaitForSeconds(1f);

        ht.Clear();
        gameObject.transform.localScale = Vector3.one * 0.1f;
        ht.Add("scale", Vector3.one * 1f);
        ht.Add("time", 0.5f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.easeOutBack);
        iTween.ScaleTo(gameObject, ht);

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < m_UIHp.Count; i++)
        {
            if (i < BeforeHp)
            {
                m_UIHp[i].gameObject.SetActive(true);
            }
            else 
            {
                m_UIHp[i].gameObject.SetActive(false);
            }
        }

        yield return new WaitForSeconds(1f);

        ht.Clear();
        ht.Add("scale", Vector3.one * 0.1f);
        ht.Add("time", 0.5f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.easeOutBack);
        iTween.ScaleTo(gameObject, ht);

        yield return new WaitForSeconds(0.5f);

        // Deactivating the object also stops this coroutine. SetHp reactivates the object before
        // restarting it.
        gameObject.SetActive(false);

        yield return null;
    }
}
