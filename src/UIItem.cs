/*
 * Destroys its object once its y position, or x when isHeight is false, plus the grandparent's
 * local position, leaves the min to max range, unless on is set.
 */
using UnityEngine;

public class UIItem : MonoBehaviour {
    private Transform tr;
    public bool on;
    private Transform panel;

    public float min = -100f;
    public float max = 500f;
    public bool isHeight = true;

    void Start()
    {
        tr = transform;
        // Update needs both a parent and a grandparent to exist.
        panel = transform.parent.parent;
    }

    void OnOutside() {
        Destroy(gameObject);
    }

    void Update()
    {
        var position = tr.localPosition;
        if (isHeight)
        {
            // With min -100 and max 500, a y of 520 after the offset triggers removal.
            position += panel.localPosition;

            if (position.y >max || position.y < min)
            {
                if(!on)
                    OnOutside();
            }
        }
        else
        {
            position += panel.localPosition;

            if (position.x > max || position.x < min)
            {
                if (!on)
                    OnOutside();
            }
        }
    }
}
