/*
 * Keeps the player's own sell and buy listings on screen as two pools of rows built from one
 * prefab. Start and OnEnable find the tagged AuctionManage and make sure both pools exist, and
 * Start then asks the manager for both listings. UpdateView sizes each pool to the matching list
 * in m_AM.m_MyBS. Rows are created when a list is longer than its pool and hidden, never
 * destroyed, when it is shorter, so a row's place in its pool is the list index it was built with.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyAuctionList : MonoBehaviour
{
    public AuctionManage m_AM;
    public Transform m_BuyPar;
    public Transform m_SellPar;

    /// <summary>
    /// Pooled rows. Element i was built for entry i of m_MySellList or m_MyBuyList, and that index
    /// is set only when the row is created.
    /// </summary>
    public List<GameObject> m_BuyObj;
    public List<GameObject> m_SellObj;
    public GameObject m_MyPrefab;


    // Use this for initialization
    void Start()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_BuyObj == null)
        {
            m_BuyObj = new List<GameObject>();
        }
        if (m_SellObj == null)
        {
            m_SellObj = new List<GameObject>();
        }
        GetMySellAuction();
        GetMyBuyAuction();
    }

    /// <summary>
    /// Repeats Start's lookups but requests no listings. Unity runs OnEnable before Start, so on
    /// first activation this is where the manager and pools are first set.
    /// </summary>
    void OnEnable()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_BuyObj == null)
        {
            m_BuyObj = new List<GameObject>();
        }
        if (m_SellObj == null)
        {
            m_SellObj = new List<GameObject>();
        }
    }

    void OnDisable()
    {

    }

    public void GetMySellAuction()
    {
        m_AM.GetMySellAuction();
    }
    public void GetMyBuyAuction()
    {
        m_AM.GetMyBuyAuction();
    }
    /// <summary>
    /// Each half takes one of two branches. Example: with 3 sell rows and 5 listings, rows 0 to 2
    /// are shown and rows 3 and 4 are created with indices 3 and 4. With 3 rows and 2 listings,
    /// rows 0 and 1 are shown and row 2 is hidden. Existing rows are only reactivated here, not
    /// reloaded.
    /// </summary>
    public void UpdateView()
    {
        //更新出售
        if (m_SellObj.Count < m_AM.m_MyBS.m_MySellList.Count)
        {
            for (int i = 0; i < m_AM.m_MyBS.m_MySellList.Count; i++)//先判断拍卖列表有没有对象
            {
                if (i < m_SellObj.Count)//有的时候判断对象数量
                {
                    m_SellObj[i].SetActive(true);
                }
                else
                {
                    GameObject item = Instantiate(m_MyPrefab, m_SellPar);
                    // The control value and the index are set before ReLoad so the row loads with
                    // them. Buy rows get AuctionControl.MyBuy instead.
                    item.GetComponent<GetAuctionByIndex>().m_AuctionCtl = AuctionControl.MySell;
                    item.GetComponent<GetAuctionByIndex>().m_curIndex = i;
                    item.GetComponent<GetAuctionByIndex>().ReLoad();
                    m_SellObj.Add(item);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_SellObj.Count; i++)//来到这里的时候就先判断对象数量
            {
                if (i < m_AM.m_MyBS.m_MySellList.Count)
                {
                    m_SellObj[i].SetActive(true);
                }
                else
                {
                    m_SellObj[i].SetActive(false);
                }
            }
        }
        //结算购买
        if (m_BuyObj.Count < m_AM.m_MyBS.m_MyBuyList.Count)
        {
            for (int i = 0; i < m_AM.m_MyBS.m_MyBuyList.Count; i++)//先判断拍卖列表有没有对象
            {
                if (i < m_BuyObj.Count)//有的时候判断对象数量
                {
                    m_BuyObj[i].SetActive(true);
                }
                else
                {
                    GameObject item = Instantiate(m_MyPrefab, m_BuyPar);
                    item.GetComponent<GetAuctionByIndex>().m_AuctionCtl = AuctionControl.MyBuy;
                    item.GetComponent<GetAuctionByIndex>().m_curIndex = i;
                    item.GetComponent<GetAuctionByIndex>().ReLoad();
                    m_BuyObj.Add(item);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_BuyObj.Count; i++)//来到这里的时候就先判断对象数量
            {
                if (i < m_AM.m_MyBS.m_MyBuyList.Count)
                {
                    m_BuyObj[i].SetActive(true);
                }
                else
                {
                    m_BuyObj[i].SetActive(false);
                }
            }
        }
    }
}
