/*
 * Pools a fixed grid of item objects inside an NGUI scroll view and reuses them as the panel
 * clips, so a long list needs at most m_MaxCreateCol × m_MaxCreateRow instances. Init creates or
 * re-lays out the pool, hooks WrapContent to the panel's onClipMove, then either resets the view
 * or calls SetPosition to pull items back in range after the count changes. WrapContent moves any
 * item farther than one boundary from the clip centre by a whole pool span to the opposite side
 * and hands it a new sequence through onInitializeItem. SetPrefab swaps between pools kept per
 * prefab, which the next Init fills.
 */
using UnityEngine;
using System.Collections.Generic;



public class UIRecycleListScroll : MonoBehaviour
{
  /// <summary>
  /// Callback that fills an item with the data at position seq; it is invoked without a null check,
  /// so it must be assigned before Init or WrapContent runs.
  /// </summary>
  public delegate void OnInitializeItem(UIItemDisplayInfo go, int seq);
  public OnInitializeItem onInitializeItem;

  /// <summary>
  /// Pool of live item instances; Init grows it up to m_MaxCreateCol * m_MaxCreateRow and
  /// WrapContent reuses its entries, so slot i is not tied to data index i once scrolling starts.
  /// </summary>
  List<UIItemDisplayInfo> m_ObjectList = new List<UIItemDisplayInfo>();

  public UIItemDisplayInfo m_Prefab;

  /// <summary>
  /// Parallel to m_PreObjectList: entry i is the prefab whose saved pool is m_PreObjectList[i],
  /// maintained by SetPrefab.
  /// </summary>
  List<UIItemDisplayInfo> m_PrefabList;
  List<List<UIItemDisplayInfo>> m_PreObjectList;

  /// <summary>
  /// Cell size used for grid spacing and for how far a recycled item jumps.
  /// </summary>
  public int m_PrefabsHeight;
  public int m_PrefabsWidth;

  /// <summary>
  /// Half of this collider's size, taken in Init, sets the visible extent used for both the grid
  /// origin and the recycle boundary.
  /// </summary>
  public BoxCollider m_Collider;

  /// <summary>
  /// Grid dimensions of the pool; their product is the pool size and the index step applied on each
  /// wrap.
  /// </summary>
  public int m_MaxCreateRow;
  public int m_MaxCreateCol;
  public float m_PaddingY;
  public float m_PaddingX;

  UIScrollView.Movement movement;

  public UIWidget m_Widget;
  public UIScrollView m_ScrollView;
  public UIPanel m_Panel;

  [HideInInspector]
  public SpringPanel sp;
  [HideInInspector]
  public int m_TotalCount;
  /// <summary>
  /// Distance from the clip centre past which WrapContent recycles an item: half the collider plus
  /// one cell; only assigned when Init creates new items.
  /// </summary>
  float m_BoundryX;
  float m_BoundryY;

  /// <summary>
  /// Count from the previous Init, letting SetPosition tell that the list shrank.
  /// </summary>
  int m_PrevCount;

  public void Init(int TotalCount, bool IsReset = true)
  {
    Init<UIItemDisplayInfo>(TotalCount, IsReset);
  }

  public void Init<ClassType>(int TotalCount, bool IsReset = true) where ClassType : UIItemDisplayInfo
  {
    // Keeps the container widget drawn above the panel's own depth.
    m_Widget.depth = m_Panel.depth + 1;
    m_TotalCount = TotalCount;
    var cachedPosition_x = transform.localPosition.x;
    var cachedPosition_y = transform.localPosition.y;

    movement = m_ScrollView.movement;

    int PerCreateNum = m_MaxCreateCol * m_MaxCreateRow;

    float BoundX = m_Collider.size.x;
    float BoundY = m_Collider.size.y;

    BoundX *= 0.5f;
    BoundY *= 0.5f;

    float cacheBoundX = BoundX;
    float cacheBoundY = BoundY;

    // Offsets from the centre to the first cell's centre: half the collider minus half a cell
    // minus padding, so cell 0 sits in the top-left corner. Example: collider 400 wide, cells 100,
    // padding 10 gives 200 - 50 - 10 = 140, so column 0 is at x = -140.
    BoundX -= m_PrefabsWidth * 0.5f;
    BoundY -= m_PrefabsHeight * 0.5f;

    BoundX -= m_PaddingX;
    BoundY -= m_PaddingY;

    // Pool still below capacity and data exceeds it: instantiate the shortfall, capped so no more
    // items exist than data entries. Example: capacity 12, pool 0, total 5 creates 5.
    if (PerCreateNum > m_ObjectList.Count && m_TotalCount > m_ObjectList.Count)
    {
      m_BoundryX = cacheBoundX + m_PrefabsWidth;
      m_BoundryY = cacheBoundY + m_PrefabsHeight;


      int addcount = PerCreateNum - m_ObjectList.Count;
      int count = m_TotalCount - m_ObjectList.Count;

      if (addcount > count)
      {
        addcount = count;
      }

      for (int n = 0; n < addcount; ++n)
      {
        if (n < m_TotalCount)
        {
          var prefab = m_Prefab as ClassType;
          ClassType go = Instantiate<ClassType>(prefab);
          go.transform.SetParent(m_Panel.transform);
          go.transform.localScale = Vector3.one;
          go.transform.localPosition = Vector3.zero;
          m_ObjectList.Add(go);
        }
      }

      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        if (i < m_TotalCount)
        {
          int x = 0;
          int y = 0;

          onInitializeItem(m_ObjectList[i], i);

          // Horizontal scrolling fills columns top to bottom (m_MaxCreateRow per column); vertical
          // fills rows left to right (m_MaxCreateCol per row). Example: 3 rows horizontal, i = 4
          // gives column 1, row 1, at (width - BoundX, -height + BoundY).
          if (movement == UIScrollView.Movement.Horizontal)
          {
            x = i / m_MaxCreateRow;
            y = i % m_MaxCreateRow;
            m_ObjectList[i].transform.localPosition = new Vector3(x * m_PrefabsWidth - BoundX, -y * m_PrefabsHeight + BoundY, 0);
            // Items lying more than m_BoundryX below this transform's cached x start hidden;
            // WrapContent shows them again once they are in range.
            var diff = cachedPosition_x - m_ObjectList[i].transform.localPosition.x;
            if (diff > m_BoundryX)
            {
              m_ObjectList[i].gameObject.SetActive(false);
            }
            else
            {
              m_ObjectList[i].gameObject.SetActive(true);
            }
          }
          else
          {
            x = i / m_MaxCreateCol;
            y = i % m_MaxCreateCol;
            m_ObjectList[i].transform.localPosition = new Vector3(y * m_PrefabsWidth - BoundX, -x * m_PrefabsHeight + BoundY, 0);

            var diff = cachedPosition_y - m_ObjectList[i].transform.localPosition.y;
            if (diff > m_BoundryY)
            {
              m_ObjectList[i].gameObject.SetActive(false);
            }
            else
            {
              m_ObjectList[i].gameObject.SetActive(true);
            }
          }
        }
      }
    }

    else if (m_TotalCount == m_ObjectList.Count || PerCreateNum == m_ObjectList.Count)
    {
      // Pool already full or exactly sized to the data: nothing is created. With IsReset items
      // return to grid slots with sequence i; otherwise each is refreshed in place with the Index
      // it already shows. All end hidden, to be re-shown by OnAllItem or SetPosition.
      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        if (IsReset == true)
        {
          if (i < m_TotalCount)
          {
            int x = 0;
            int y = 0;
            if (movement == UIScrollView.Movement.Horizontal)
            {
              x = i / m_MaxCreateRow;
              y = i % m_MaxCreateRow;
              m_ObjectList[i].transform.localPosition = new Vector3(x * m_PrefabsWidth - BoundX, -y * m_PrefabsHeight + BoundY, 0);
            }
            else
            {
              x = i / m_MaxCreateCol;
              y = i % m_MaxCreateCol;
              m_ObjectList[i].transform.localPosition = new Vector3(y * m_PrefabsWidth - BoundX, -x * m_PrefabsHeight + BoundY, 0);
            }

            onInitializeItem(m_ObjectList[i], i);
          }
        }
        else
        {
          // Index is read as the sequence the item currently displays; items past the new count
          // are not refreshed.
          if (m_ObjectList[i].Index < m_TotalCount)
            onInitializeItem(m_ObjectList[i], m_ObjectList[i].Index);
        }

        m_ObjectList[i].gameObject.SetActive(false);
      }
    }

    else if (m_TotalCount < m_ObjectList.Count)
    {
      // Pool larger than the data: the same refresh, with slots at or beyond m_TotalCount left
      // untouched and hidden.
      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        if (IsReset == true)
        {
          if (i < m_TotalCount)
          {
            int x = 0;
            int y = 0;
            if (movement == UIScrollView.Movement.Horizontal)
            {
              x = i / m_MaxCreateRow;
              y = i % m_MaxCreateRow;
              m_ObjectList[i].transform.localPosition = new Vector3(x * m_PrefabsWidth - BoundX, -y * m_PrefabsHeight + BoundY, 0);
            }
            else
            {
              x = i / m_MaxCreateCol;
              y = i % m_MaxCreateCol;
              m_ObjectList[i].transform.localPosition = new Vector3(y * m_PrefabsWidth - BoundX, -x * m_PrefabsHeight + BoundY, 0);
            }

            onInitializeItem(m_ObjectList[i], i);
          }
        }
        else
        {
          if (m_ObjectList[i].Index < m_TotalCount)
            onInitializeItem(m_ObjectList[i], m_ObjectList[i].Index);
        }
        m_ObjectList[i].gameObject.SetActive(false);
      }
    }
    else if (m_TotalCount == 0)
    {
      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        m_ObjectList[i].gameObject.SetActive(false);
      }
    }

    // Wiring WrapContent to clip movement lets every scroll step recycle items; the immediate call
    // applies it to the current layout.
    m_Panel.onClipMove = WrapContent;
    WrapContent(m_Panel);

    // Reset stops momentum and springs, returns panel and clip offset to zero, and shows the first
    // m_TotalCount items; otherwise SetPosition keeps the scroll and pulls items back inside the
    // new count.
    if (IsReset == true)
    {
      m_ScrollView.currentMomentum = Vector2.zero;
      m_ScrollView.DisableSpring();

      m_Panel.transform.localPosition = Vector2.zero;
      m_Panel.clipOffset = Vector2.zero;
      m_ScrollView.ResetPosition();
      OnAllItem();
    }
    else
    {
      SetPosition();
    }

    // Recorded after SetPosition so its shrink check compares against the prior count.
    m_PrevCount = m_TotalCount;

    if (m_PaddingX != 0 || m_PaddingY != 0)
    {
      m_Panel.transform.localPosition = Vector3.zero;
      m_Panel.clipOffset = Vector2.zero;
    }
  }
  /// <summary>
  /// Pages an item must move back, seeded per item in SetPosition and incremented by each
  /// SetItemDisplayIdx step.
  /// </summary>
  int Overcount;
  /// <summary>
  /// Keeps the current scroll after a count change by moving the pool back whole pages when it sits
  /// past the new end.
  /// </summary>
  void SetPosition()
  {
    if (m_ScrollView == null) return;

    m_ScrollView.currentMomentum = Vector3.zero;
    m_ScrollView.UpdateScrollbars(false);
    m_ScrollView.DisableSpring();
    int perNum = m_MaxCreateCol * m_MaxCreateRow;
    int overNum = 0;
    int rightOver = 0;
    int maxNum = m_TotalCount - 1;

    bool breset = m_TotalCount < m_PrevCount;

    if (m_ObjectList.Count > 0)
    {
      int baseNum = 0;
      int prevNum = 0;
      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        if (m_ObjectList[i].Index > prevNum)
          prevNum = m_ObjectList[i].Index;
      }

      // overNum counts whole pools the highest shown Index lies beyond the page after the new last
      // page. Example: capacity 10, highest Index 57, total 20: 5 - (2 + 1) = 2, so every Index
      // drops by 20.
      overNum = prevNum / perNum;
      baseNum = m_TotalCount / perNum;
      overNum = overNum - (baseNum + 1);
      overNum = overNum < 0 ? 0 : overNum;
    }

    Vector3 movePos = Vector3.zero;

    // One pool span along the scroll axis, pointing back toward the list start.
    if (movement == UIScrollView.Movement.Horizontal)
    {
      movePos = Vector3.left * m_PrefabsWidth * m_MaxCreateCol;
    }
    else if (movement == UIScrollView.Movement.Vertical)
    {
      movePos = Vector3.up * m_PrefabsHeight * m_MaxCreateRow;
    }

    for (int i = m_ObjectList.Count - 1; i > -1; --i)
    {
      m_ObjectList[i].Index -= overNum * perNum;
      
      Overcount = overNum;
      // Indices still past the end wrap down a pool at a time, adding a page to Overcount per
      // step; an index pushed below zero goes up one pool and moves one page less. Continuing the
      // example: 57 - 20 = 37 exceeds 19, so SetItemDisplayIdx takes it to 27 then 17, Overcount
      // goes 2 to 4, and the item moves four spans back.
      if (m_ObjectList[i].Index > maxNum)
        SetItemDisplayIdx(m_ObjectList[i], maxNum, perNum);

      if (m_ObjectList[i].Index < 0)
      {
        rightOver = -1;
        m_ObjectList[i].Index += perNum;
      }

      m_ObjectList[i].transform.localPosition += (float)((Overcount + rightOver)) * movePos;
      rightOver = 0;
    }

    // The panel moves back by overNum spans while the clip offset moves forward by the same
    // amount, so the visible region follows the shifted items.
    m_Panel.transform.localPosition += -movePos * (float)overNum;
    m_Panel.clipOffset += (Vector2)movePos * (float)overNum;

    OnAllItem();

    // Overcount here holds the value left by slot 0, the last one processed. After a shrink with
    // any shift the view is reset; any shift is then clamped inside the content bounds on the
    // scroll axis only, without animation.
    if (breset)
    {
      if (overNum > 0 || Overcount > 0)
      {
        m_ScrollView.ResetPosition();
      }
    }

    if (overNum > 0 || Overcount > 0)
    {
      m_ScrollView.RestrictWithinBounds(
                  false,
                  movement == UIScrollView.Movement.Horizontal,
                  movement == UIScrollView.Movement.Vertical);
    }

    // Final visibility goes by data Index, hiding items past the end even though OnAllItem showed
    // them.
    for (int i = 0; i < m_ObjectList.Count; ++i)
    {
      m_ObjectList[i].gameObject.SetActive(m_ObjectList[i].Index < m_TotalCount);
    }
  }

  /// <summary>
  /// Subtracts maxCount from Index until it is no more than createnum, counting each subtraction in
  /// Overcount; recursion depth equals the pages removed.
  /// </summary>
  void SetItemDisplayIdx(UIItemDisplayInfo itemDisplayInfo, int createnum, int maxCount)
  {
    Overcount++;
    if (itemDisplayInfo.Index > createnum)
    {
      itemDisplayInfo.Index -= maxCount;
      if (itemDisplayInfo.Index > createnum) SetItemDisplayIdx(itemDisplayInfo, createnum, maxCount);
    }
  }

  /// <summary>
  /// Runs on every clip move. The clip centre is taken midway between panel corners 0 and 2 in this
  /// transform's space; an item farther than the boundary from it along the scroll axis jumps one
  /// pool span to the other side and takes Index plus or minus capacity. Example: vertical, 5 rows
  /// of 100, Index 0 above the centre past the boundary moves down 500 and becomes Index 5.
  /// </summary>
  public void WrapContent(UIPanel uipanel)
  {
    Vector3[] corners = m_Panel.worldCorners;

    for (int i = 0; i < 4; ++i)
    {
      Vector3 v = corners[i];
      v = transform.InverseTransformPoint(v);
      corners[i] = v;
    }

    Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
    float ycenter = center.y;
    float xcenter = center.x;

    if (movement == UIScrollView.Movement.Horizontal)
    {
      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        // Only the first m_TotalCount slots take part, matching the items Init laid out.
        if (i < m_TotalCount)
        {
          UIItemDisplayInfo ibc = m_ObjectList[i];
          Vector3 pos = transform.InverseTransformPoint(ibc.transform.position);

          float distanceX = pos.x;
          float diff = Mathf.Abs(xcenter - distanceX);

          if (diff > m_BoundryX)
          {
            int newindex = 0;
            Vector3 v = Vector3.zero;
            if (distanceX < xcenter)
            {
              newindex = ibc.Index + m_MaxCreateCol * m_MaxCreateRow;
              v = Vector3.right;
            }
            else
            {
              newindex = ibc.Index - m_MaxCreateCol * m_MaxCreateRow;
              v = Vector3.left;
            }

            // Jumps that would leave 0..m_TotalCount-1 are skipped, so the pool stops at both list
            // ends. The item is hidden until a later pass finds it within bounds, unless it is
            // currently pressed.
            if (newindex < m_TotalCount && newindex > -1)
            {
              if (UICamera.IsPressed(ibc.gameObject) == false)
              {
                ibc.gameObject.SetActive(false);
              }
              ibc.transform.localPosition += v * m_PrefabsWidth * m_MaxCreateCol;
              onInitializeItem(ibc, newindex);
            }
          }
          else
          {
            // Reactivates items hidden by a jump or by Init once they are back within the
            // boundary.
            if (!ibc.gameObject.activeSelf && ibc.Index < m_TotalCount)
              ibc.gameObject.SetActive(true);
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < m_ObjectList.Count; ++i)
      {
        if (i < m_TotalCount)
        {
          UIItemDisplayInfo ibc = m_ObjectList[i];
          Vector3 pos = transform.InverseTransformPoint(ibc.transform.position);

          float distanceY = pos.y;
          float diff = Mathf.Abs(distanceY - ycenter);

          // Vertical is mirrored: items below the centre move up and take lower indices, those
          // above move down and take higher ones.
          if (diff > m_BoundryY)
          {
            int newindex = 0;
            Vector3 v = Vector3.zero;
            if (distanceY < ycenter)
            {
              newindex = ibc.Index - m_MaxCreateCol * m_MaxCreateRow;
              v = Vector3.up;
            }
            else
            {
              newindex = ibc.Index + m_MaxCreateCol * m_MaxCreateRow;
              v = Vector3.down;
            }

            if (newindex < m_TotalCount && newindex > -1)
            {
              if (UICamera.IsPressed(ibc.gameObject) == false)
              {
                ibc.gameObject.SetActive(false);
              }
              ibc.transform.localPosition += v * m_PrefabsHeight * m_MaxCreateRow;
              onInitializeItem(ibc, newindex);
            }
          }
          else
          {
            if (!ibc.gameObject.activeSelf && ibc.Index < m_TotalCount)
              ibc.gameObject.SetActive(true);
          }
        }
      }
    }
  }

  /// <summary>
  /// Hides every item except ignoreGo and disables the collider; OnAllItem undoes it.
  /// </summary>
  public void OffAllItem(GameObject ignoreGo = null)
  {
    m_Collider.enabled = false;
    for (int i = 0; i < m_ObjectList.Count; ++i)
    {
      GameObject go = m_ObjectList[i].gameObject;
      if (ignoreGo != go)
        go.SetActive(false);
    }
  }
  /// <summary>
  /// Enables the collider and shows slots below m_TotalCount regardless of their Index.
  /// </summary>
  public void OnAllItem()
  {
    m_Collider.enabled = true;
    for (int i = 0; i < m_ObjectList.Count; ++i)
    {
      if (i < m_TotalCount)
        m_ObjectList[i].gameObject.SetActive(true);
    }
  }
  /// <summary>
  /// Returns the pool list itself, not a copy.
  /// </summary>
  public List<UIItemDisplayInfo> GetObjectList()
  {
    return m_ObjectList;
  }

  /// <summary>
  /// Keeps one pool per prefab in the parallel lists: switching to a known prefab parks the current
  /// pool under the current prefab and restores the known one; switching to a new prefab parks a
  /// non-empty pool and starts an empty one for Init to fill. Passing null or the current prefab
  /// changes nothing.
  /// </summary>
  public void SetPrefab(UIItemDisplayInfo Prefab)
  {
    if (Prefab == null) return;

    if (m_Prefab != Prefab)
    {
      if (m_PrefabList == null)
      {
        m_PrefabList = new List<UIItemDisplayInfo>();
      }

      if (m_PreObjectList == null)
      {
        m_PreObjectList = new List<List<UIItemDisplayInfo>>();
      }

      if (m_PrefabList.Contains(Prefab))
      {
        if (m_PreObjectList.Contains(m_ObjectList) == false)
        {
          m_PrefabList.Add(m_Prefab);
          m_PreObjectList.Add(m_ObjectList);
          m_ObjectList = new List<UIItemDisplayInfo>();
        }
        for (int i = 0; i < m_PrefabList.Count; ++i)
        {
          UIItemDisplayInfo gameobj = m_PrefabList[i];

          if (gameobj == null)
          {
            continue;
          }
          if (i >= m_PreObjectList.Count)
          {
            continue;
          }
          if (gameobj == Prefab)
          {
            m_Prefab = m_PrefabList[i];
            m_ObjectList = m_PreObjectList[i];
            break;
          }
        }
      }
      else
      {
        // A pool already parked is left in place rather than stored twice; an empty, unparked pool
        // is simply reused.
        if (m_PreObjectList.Contains(m_ObjectList))
        {
          m_ObjectList = new List<UIItemDisplayInfo>();
        }
        else if (m_ObjectList.Count > 0)
        {
          m_PrefabList.Add(m_Prefab);
          m_PreObjectList.Add(m_ObjectList);
          m_ObjectList = new List<UIItemDisplayInfo>();
        }
        m_Prefab = Prefab;
      }
    }
  }
}

/// <summary>
/// Pairs an index with a GameObject; it has no behaviour of its own.
/// </summary>
public class CListViewItem
{
  public int m_Index;
  public GameObject m_GameObject;
}
