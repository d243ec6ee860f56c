/*
 * Fills a popup about one board block with its flag, name, toll amounts, toll multiplier and a
 * scrolling list of event rows. Both Init overloads set the labels, clear the grid, size the
 * grid's BoxCollider to the row count and allocate one slot per row, then build the first and last
 * rows. Update reads the scroll panel's y position every frame and builds the rows in a window
 * around it, so rows are created lazily. AddEvent is the only place rows are instantiated, and
 * m_ISInit keeps Update idle until an Init has finished.
 */
using UnityEngine;
using LitJson;
using UnityHelper;

public sealed class UI_LandInfoPopup : MonoBehaviour
{
    public UISprite m_Flag;
    public UILabel m_CityName;
    public UILabel m_TollTitle;
    public UILabel m_CurToll;
    public UILabel m_TollUp;
    public UILabel m_DefaultToll;
    public UILabel m_AddToll;
    public UISprite CityColor;
    public UILabel m_NoEvent;

    public UIPanel m_LandInfoPanel;
    public UIGrid m_LandInfoGrid;
    public GameObject m_LandInfoPrefab;

    /// <summary>
    /// Last y read from the scroll panel, converted in Update into the index of the first row to
    /// build.
    /// </summary>
    public float m_LandInfoPosY;
    public float m_LandInfoHeight = 65f;
    public float m_LandInfoWidth = 400f;
    /// <summary>
    /// Number of rows built per frame from the current scroll index; it also sets each row's UIItem
    /// min and max range.
    /// </summary>
    public int m_LandInfoBundle = 7;
    public int m_LandInfoTotal = 0;
    public int m_LandInfoTotal1 = 0;

    /// <summary>
    /// One slot per event row, indexed by row number. A non-null slot means the row already exists,
    /// so AddEvent skips it.
    /// </summary>
    private GameObject[] m_LandInfoObj;
    bool m_ISInit = false;

    CBlock m_Land;
    CPlayer m_Player;

    void Awake()
    {
        m_ISInit = false;
        m_Land = null;
    }

    public void Init(CBlock _land)
    {
        m_Player = GameController.Instance.CurrentPlayer;
        m_Land = _land;

        if (m_Flag != null)
        {
            m_Flag.spriteName = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(_land.GetBaseInfo().Idx).FlagName;
        }

        // Removes rows left by a previous Init so the grid only holds rows for this block.
        ComUtils.DestroyChildAll(m_LandInfoGrid.transform);

        m_CityName.text = m_Land.Name;
        m_TollTitle.text = SingletonGO<StrMGR>.Instance.GetString(27);

        long DefaultPay = m_Land.GetTollFee(m_Player);
        long ResultPay = m_Land.GetTollFee(m_Player);
        m_DefaultToll.text = SingletonGO<GuiMGR>.Instance.numberToStr(DefaultPay);
        // When the block is empty, the current toll is shown as 0 whatever GetTollFee returned.
        m_CurToll.text = SingletonGO<GuiMGR>.Instance.numberToStr(!m_Land.IsEmpty ? ResultPay : 0);

        // 추가요금
        if (DefaultPay > 0)
        {
            // For example, a default of 100 and a result of 150 produce "(+ " plus the formatted
            // 50, then ")".
            m_AddToll.text =
              "(+ " + SingletonGO<GuiMGR>.Instance.numberToStr(ResultPay - DefaultPay) + ")";
        }
        else
        {
            m_AddToll.text = "(0)";
        }


        // 통행요금배율
        m_TollUp.text = "x " + m_Land.GetTollRateByEvents();

        if (m_LandInfoTotal > 0)
        {
            m_NoEvent.gameObject.SetActive(false);
        }
        else
        {
            m_NoEvent.gameObject.SetActive(true);
        }

        BoxCollider col = m_LandInfoGrid.GetComponent<BoxCollider>();
        // Rows sit at y = -seq * height, so the collider spans them all. With 3 rows of 65 it is
        // 195 tall and centred at -65, which is the middle of the rows at 0, -65 and -130.
        col.size = new Vector3(m_LandInfoWidth, m_LandInfoHeight * m_LandInfoTotal, 1f);
        col.center = new Vector3(0, -m_LandInfoHeight * (m_LandInfoTotal - 1) / 2f, 0);

        m_LandInfoObj = new GameObject[m_LandInfoTotal];

        // Builds the first and last rows up front. An index of -1, which occurs when there are no
        // rows, is rejected by AddEvent's range check.
        AddEvent(0);
        AddEvent(m_LandInfoTotal - 1);

        m_ISInit = true;
    }

    public void Init(JsonData _data)
    {
        m_Player = GameController.Instance.CurrentPlayer;

        int _boardCoord = 0;

        // TryParse leaves 0 when the text is not an int, so a malformed LandId looks up board
        // coordinate 0.
        int.TryParse(_data["LandId"].ToString(), out _boardCoord);

        CBlock land = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(_boardCoord);
        m_Land = land;

        // Destroys the popup at once when there is no current player or no block at that
        // coordinate.
        if (m_Player == null || land == null)
        {
            OnCloseClick();
            return;
        }

        if (m_Flag != null)
        {
            m_Flag.spriteName = SingletonGO<TableMGR>.Instance.GetResBlockByIdx(land.GetBaseInfo().Idx).FlagName;
        }

        ComUtils.DestroyChildAll(m_LandInfoGrid.transform);

        m_CityName.text = land.Name;
        m_TollTitle.text = SingletonGO<StrMGR>.Instance.GetString(27);

        int DefaultPay = 0;
        int ResultPay = 0;

        // Non-numeric values and values outside the int range parse to 0. A BasePay of 0 then
        // shows "(0)" below.
        int.TryParse(_data["BasePay"].ToString(), out DefaultPay);
        int.TryParse(_data["TotalPay"].ToString(), out ResultPay);

        m_DefaultToll.text = SingletonGO<GuiMGR>.Instance.numberToStr(DefaultPay);
        m_CurToll.text = SingletonGO<GuiMGR>.Instance.numberToStr(ResultPay);

        // 추가요금
        if (DefaultPay > 0)
        {
            m_AddToll.text =
              "(+ " + SingletonGO<GuiMGR>.Instance.numberToStr(ResultPay - DefaultPay) + ")";
        }
        else
        {
            m_AddToll.text = "(0)";
        }


        // 통행요금배율
        m_TollUp.text = "x " + _data["TotalCntTime"].ToString();

        // The row count comes from the number of entries in CntTimeEvents.
        m_LandInfoTotal = _data["CntTimeEvents"].Count;

        if (m_LandInfoTotal > 0)
        {
            m_NoEvent.gameObject.SetActive(false);
        }
        else
        {
            m_NoEvent.gameObject.SetActive(true);
        }

        BoxCollider col = m_LandInfoGrid.GetComponent<BoxCollider>();
        col.size = new Vector3(m_LandInfoWidth, m_LandInfoHeight * m_LandInfoTotal, 1f);
        col.center = new Vector3(0, -m_LandInfoHeight * (m_LandInfoTotal - 1) / 2f, 0);

        m_LandInfoObj = new GameObject[m_LandInfoTotal];

        AddEvent(0);
        AddEvent(m_LandInfoTotal - 1);

        m_ISInit = true;
    }

    void Update()
    {
        if (!m_ISInit || m_Land == null)
        {
            return;
        }

        if (m_LandInfoTotal > 0)
        {
            m_LandInfoPosY = m_LandInfoPanel.gameObject.transform.localPosition.y;
            // Turns the scroll offset into a row index. At y = 200 with a height of 65,
            // FloorToInt(3.07) - 1 = 2. The loop then builds rows 1 through 8 with a bundle of 7.
            int m_LandPosSeq = Mathf.Abs(Mathf.FloorToInt(m_LandInfoPosY / m_LandInfoHeight) - 1);

            // Starts one row before the index. Rows that already exist or fall outside the range
            // are skipped inside AddEvent.
            for (int i = -1 ; i < m_LandInfoBundle; i++)
            {
                int k = i + m_LandPosSeq;

                AddEvent(k);
            }
        }

        if (m_LandInfoTotal1 > 0)
        {
            m_LandInfoPosY = m_LandInfoPanel.gameObject.transform.localPosition.y;
            int m_LandPosSeq = Mathf.Abs(Mathf.FloorToInt(m_LandInfoPosY / m_LandInfoHeight) - 1);

            for (int i = -1; i < m_LandInfoBundle; i++)
            {
                int k = i + m_LandPosSeq;

                AddEvent(k);
            }
        }
    }

    void AddEvent(int seq)
    {
        if (seq < 0 || seq >= m_LandInfoTotal)
        {
            return;
        }

        if (m_LandInfoObj[seq] != null)
        {
            return;
        }

        GameObject infoObj = NGUITools.AddChild(m_LandInfoGrid.gameObject, m_LandInfoPrefab);
        // Stacks rows downward from the grid origin, so row 3 sits at y = -195 with the default
        // height.
        infoObj.transform.localPosition = (Vector3.down * seq * m_LandInfoHeight);
        // Appends the row number to the name because the grid is later sorted alphabetically by
        // name.
        infoObj.name += seq.ToString();

        UISprite back = ComUtils.GetComponentInChildren<UISprite>(infoObj, infoObj.name);

        // Even and odd rows get different background sprites, which alternates the table shading.
        if (seq % 2 == 0)
        {
            back.spriteName = "cityinfo_table1";
        }
        else
        {
            back.spriteName = "cityinfo_table2";
        }
       
        UIItem item = infoObj.GetComponent<UIItem>();
        // Gives each row a symmetric range of plus or minus bundle * height, which is ±455 with
        // the defaults.
        item.min = -m_LandInfoHeight * m_LandInfoBundle;
        item.max = m_LandInfoBundle * m_LandInfoHeight;

        if (seq == 0 || seq == m_LandInfoTotal - 1)
        {
            item.on = true;
        }

        m_LandInfoObj[seq] = infoObj;

        // When the second-to-last row is created, the grid is re-sorted and repositioned and the
        // panel is refreshed. With fewer than two rows this never happens.
        if (seq == m_LandInfoTotal - 2)
        {
            m_LandInfoGrid.sorting = UIGrid.Sorting.Alphabetic;
            m_LandInfoGrid.Reposition();
            m_LandInfoPanel.Refresh();
        }
    }

    public void OnCloseClick()
    {
        // Destroys the whole popup object immediately rather than at the end of the frame.
        DestroyImmediate(this.gameObject);
    }
}
