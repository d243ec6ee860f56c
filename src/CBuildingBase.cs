/*
 * Holds the spawned object of one building and its construction timer. Create sets the resource
 * name that Id reads back. Init and SnapIntoCity attach the object under a parent with a zeroed
 * local transform. Update counts the timer down, and Release plays a crumble clip and destroys the
 * object when the clip ends.
 */
using UnityEngine;

public class CBuildingBase
{
    public GameObject GOPrefab;
    string m_ResName;
    bool m_bIsDoneConstructed;
    float m_fRemainsConstrunctingTime;

    public CBuildingBase()
    {
        m_bIsDoneConstructed = false;
        // Construction lasts one second of accumulated Update time unless ForceToComplete ends it
        // sooner.
        m_fRemainsConstrunctingTime = 1.0f;
    }

    public string Id
    {
        get
        {
            return m_ResName;
        }
    }

    public virtual void Init(GameObject _prefab, Transform _parent)
    {
        GOPrefab = _prefab;
        // The passed object itself is reparented; no copy is made here.
        GOPrefab.transform.parent = _parent;
        GOPrefab.transform.localPosition = Vector3.zero;
        GOPrefab.transform.localEulerAngles = Vector3.zero;
    }

    public void Update(float _deltaTime)
    {
        if (m_bIsDoneConstructed == false)
        {
            m_fRemainsConstrunctingTime -= _deltaTime;
            if (m_fRemainsConstrunctingTime <= 0.0f)
            {
                m_bIsDoneConstructed = true;
            }
        }
    }

    public void Release()
    {
        //이펙트 파괴
        if (GOPrefab != null)
        {
            var mark = GOPrefab.GetComponent<CLandmarkBuilding>();
            if (mark != null)
            {
                mark.Release();
            }

            float delay = 0;
            var animation = GOPrefab.GetComponent<Animation>();
            if (animation != null)
            {
                animation.Play("board_obj_crumble_anim");
                delay = animation["board_obj_crumble_anim"].length;
            }
            // Destruction waits for the crumble clip's length so the clip can finish; without an
            // Animation the delay stays 0.
            Object.Destroy(GOPrefab, delay);
        }

        GOPrefab = null;
    }

    /// <summary>
    /// Returns true once construction has finished, either because the timer ran out or because
    /// ForceToComplete was called.
    /// </summary>
    public bool IsOnConstructing()
    {
        return m_bIsDoneConstructed;
    }

    /// <summary>
    /// 건설을 완료 상태로 만든다.
    /// </summary>
    public void ForceToComplete()
    {
        m_bIsDoneConstructed = true;
    }

    /// <summary>
    /// 도시정보에 따라 건설물의 위치, 회전값을 정한다.
    /// </summary>
    public void SnapIntoCity(Transform _parent, bool _bBuild)
    {
        if (GOPrefab == null)
        {
            return;
        }

        GOPrefab.transform.parent = _parent;
        GOPrefab.transform.localPosition = Vector3.zero;
        // Unlike Init, this also resets the scale.
        GOPrefab.transform.localScale = Vector3.one;
        GOPrefab.transform.localRotation = Quaternion.identity;

        if (_bBuild)
        {
        }
    }

    public static T Create<T>(string resName) where T : CBuildingBase, new()
    {
        T _building = new T();
        _building.m_ResName = resName;
        return _building;
    }
}
