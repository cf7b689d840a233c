/*
 * Sorts the browse page that AuctionManage holds and redraws six fixed row views, or four for
 * search results. m_curSortType records the last sort applied, and SortTime or SortPrice toggle
 * between the two directions of that field. Time means most remaining time first, PreTime least
 * first, Price highest price first and PrePrice lowest first.
 */
using UnityEngine;
/// <summary>
/// 这个类用于处理拍卖物品信息 显示的部分
/// 分成3个部分
/// 名称从下到上排列
/// 界面1 显示 物品名称 数量 价格 出价情况(人名)  时间(秒表)(后台进行计数 每次进来时进行一次) 其中时间根据剩余时间计算
/// 界面2 显示 第一个界面点击显示出来的界面
/// 界面3 点击搜索后的界面
/// </summary>
public class AuctionList : MonoBehaviour {
    public AuctionManage m_AM;
    // 记录排序的规则 如果是升序
    public SortType m_curSortType;
    /// <summary>
    /// ReloadView and ReloadFindView index all six and all four slots, so each slot must be
    /// assigned.
    /// </summary>
    public GetAuctionByIndex[] m_curListView = new GetAuctionByIndex[6];
    public GetAuctionByIndex[] m_curFindListView = new GetAuctionByIndex[4];
	void Start () {
        m_curSortType = SortType.Time;
        m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
	}
    // 对时间进行排序 根据当前的排序类型
    public void SortTime()
    {
        // From any other sort this gives Time; a second press gives PreTime, and the presses then
        // alternate.
        if (m_curSortType == SortType.Time)
        {
            SwitchSort(SortType.PreTime);
        }
        else {
            SwitchSort(SortType.Time);
        }
    }
    //对价格进行排序 根据当前的排序类型 升序 降序
    public void SortPrice()
    {
        // From any other sort this gives Price (highest first); a second press gives PrePrice.
        if (m_curSortType == SortType.Price)
        {
            SwitchSort(SortType.PrePrice);
        }
        else
        {
            SwitchSort(SortType.Price);
        }
    }
    /// <summary>
    /// 其中 reverse 表示将数据 reverse 0:升序 1:降序
    /// </summary>
    /// <param name="reverse"></param>
    public void SortByTime(bool reverse = false)
    {
        /// 对排序的时间进行排序
        m_AM.m_AGList.m_curList.SortCurListByTime(reverse);
        if (reverse)
        {
            m_curSortType = SortType.PreTime;
        }
        else {
            m_curSortType = SortType.Time;
        }

        ReloadView();
    }
    /// <summary>
    /// 对价格进行排序 
    /// </summary>
    /// <param name="reverse"></param>
    public void SortByPrice(bool reverse = false)
    {
        /// 对当前显示的列表 根据Price 进行排序
        m_AM.m_AGList.m_curList.SortCurListByPrice(reverse);
        if (reverse)
        {
            m_curSortType = SortType.Price;
        }
        else
        {
            m_curSortType = SortType.PrePrice;
        }
        ReloadView();
    }


    /// <summary>
    /// 刷新正在查看的信息
    /// </summary>
    public void ReloadView()
    {
        // Rows past the item count are hidden. With 4 items, rows 4 and 5 are turned off.
        for (int i = 0; i < 6; i++)
        {
            if (i >= m_AM.m_AGList.m_curList.m_AguList.Count)
            {
                m_curListView[i].gameObject.SetActive(false);
            }
            else
            {
                m_curListView[i].gameObject.SetActive(true);
                m_curListView[i].ReLoad();
            }
        }
    }
    public void ReloadFindView()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i >= m_AM.m_FindList.m_curList.m_AguList.Count)
            {
                m_curFindListView[i].gameObject.SetActive(false);
            }
            else
            {
                m_curFindListView[i].gameObject.SetActive(true);
                m_curFindListView[i].ReLoad();
            }
        }
    }

    /// <summary>
    /// 根据进来的 SortType 进行排序
    /// </summary>
    /// <param name="st"></param>
    public void SwitchSort(SortType st)
    {
        // Values with no case are ignored and leave the current sort unchanged.
        switch (st)
        {
            case SortType.Time:
                SortByTime();
                break;
            case SortType.PreTime:
                SortByTime(true);
                break;
            case SortType.Price:
                SortByPrice(true);
                break;
            case SortType.PrePrice:
                SortByPrice();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 外部接口
    /// </summary>
    /// <param name="value"></param>
    public void SetSortByValue(int value)
    {
        // The int is cast straight to SortType, so it must match the enum's numbering.
        SwitchSort((SortType)value);
    }
	void Update () {
	}
}
