/*
 * Each frame, after updates, scales this object uniformly so that the child's 2D sprite fits
 * inside a fixed parent box, 240 by 310 by default.
 */
using UnityEngine;

public class UIChildScaleMode : MonoBehaviour {

    [SerializeField]
    private GameObject m_Child;
    public GameObject Child { get { return m_Child; } set { m_Child = value; } }

    [SerializeField]
    private int m_ParentWidth = 240;
    [SerializeField]
    private int m_ParentHeight = 310;

    private void LateUpdate()
    {
        if(m_Child != null) 
        {
            UI2DSprite sprite = m_Child.GetComponent<UI2DSprite>();
            if (sprite != null)
            {
                if (sprite.width != m_ParentWidth || sprite.height != m_ParentHeight)
                {
                    // For a 480 by 310 sprite, scaleX is 0.5 and scaleY is 1, so the smaller 0.5
                    // goes on both axes, keeping the aspect ratio; z comes from the child's own
                    // scale.
                    float scaleX = (float)m_ParentWidth / (float)sprite.width;
                    float scaleY = (float)m_ParentHeight / (float)sprite.height;

                    if (scaleX < scaleY)
                        transform.localScale = new Vector3(scaleX, scaleX, m_Child.transform.localScale.z);
                    else
                        transform.localScale = new Vector3(scaleY, scaleY, m_Child.transform.localScale.z);
                }
            }
        }
    }
}
