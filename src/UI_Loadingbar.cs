/*
 * Loading screen bar that shows a progress percentage, a count of finished items and a rotating
 * background image. SetValue is driven from outside with a 0–1 fraction. Update changes the image
 * every m_fChangeTime seconds or when the mouse button is released.
 */
using UnityEngine;
using UnityHelper;

public class UI_Loadingbar : MonoBehaviour
{
    public UISlider m_Slider;
    public UILabel m_Per;

    public UITexture m_Tex;

    public UILabel m_Cnt;

    public int m_MaxImgCnt = 14;
    public float m_fChangeTime = 3f;

    float m_time = 0;

    int m_nImgNum;

    void Start()
    {
        // The integer Random.Range excludes its maximum, so the starting image is 0 through 13
        // with the default count.
        m_nImgNum = Random.Range(0, m_MaxImgCnt);

        ChangeTexture(false);

        m_Slider.value = 0f;
        m_Per.text = "0%";
    }

    public void SetValue(float _value, int _total, int _cur)
    {
        m_Slider.value = _value;
        // Casting truncates, so 0.999 displays as 99%.
        int value = (int)(_value * 100);
        m_Per.text = value.ToString() + "%";
       
        m_Cnt.text = "( " + _cur.ToString() + " / " + _total.ToString() + " )";
    }

    void ChangeTexture(bool bRand = false)
    {
        Texture t = null;

        // When the load returns null, the previous texture stays on screen.
        t = UnityHelper.ResourceManager.Load<Texture>("MainUI/Loadingbar/loading_" + m_nImgNum, false);

        if (t != null)
        {
            m_Tex.mainTexture = t;
        }

        if (bRand)
        {
            m_nImgNum = Random.Range(0, m_MaxImgCnt);
        }
        else
        {
            // The index wraps only after passing m_MaxImgCnt, so the sequence runs 0 through 14
            // before returning to 0.
            m_nImgNum++;
            if (m_nImgNum > m_MaxImgCnt)
            {
                m_nImgNum = 0;
            }
        }
    }

    void Update()
    {
        m_time += Time.deltaTime;

        if (m_time >= m_fChangeTime)
        {
            m_time = 0;
            ChangeTexture();
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            m_time = 0;
            ChangeTexture();
        }
    }
}
