/*
 * Keeps the sell quantity, typed or stepped in an input field, and pushes it to AuctionCtrl. Each
 * enable resets it to 1, and each disable clears the cached maximum so the next AddNum re-reads
 * the owned count.
 */
using UnityEngine;
using UnityEngine.UI;
using TankClient;

public class SetSellNum : MonoBehaviour
{
    public AuctionCtrl m_AC;
    public InputField m_IF;
    int m_curNum;
    protected int m_MaxNum;
    // Use this for initialization
    void Start ()
    {
        if (m_AC==null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
        if (m_IF==null)
        {
            m_IF = GetComponent<InputField>();
        }
    }

    void OnEnable()
    {
        if (m_AC == null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
        m_curNum = 1;
        m_AC.SetGoodsNum(m_curNum);
        if (m_IF == null)
        {
            m_IF = GetComponent<InputField>();
        }
        m_IF.text = "1";
    }

    void OnDisable()
    {
        m_MaxNum = 0;
    }

    public void ChangeValue(string str)
    {
        int num;
        // Text that TryParse rejects becomes 0, and the typed value reaches AuctionCtrl without a
        // range check.
        int.TryParse(str, out num);
        m_curNum = num;
        m_AC.SetGoodsNum(num);
    }

    /// <summary>
    /// 增加数量
    /// </summary>
    public void AddNum()
    {
        if (m_AC.m_MsgGoods.m_AT==AuctionType.Goods)
        {
            // The owned count is read on the first press and cached: with 3 owned and quantity 3,
            // a press leaves it at 3. An owned count of 0 is re-read on every press and never
            // allows an increment.
            if (m_MaxNum==0)
            {
                m_MaxNum = (int)PeopleData.GetInstance().m_BagItem.GetNumberById(m_AC.m_MsgGoods.m_id);
            }
            if (m_curNum<m_MaxNum)
            {
                m_curNum++;
            }
            // The field is rewritten from m_curNum, not from AuctionCtrl.
            m_IF.text = m_curNum.ToString();
        }
    }

    public void ReduceNum()
    {
        if (m_AC.m_MsgGoods.m_AT == AuctionType.Goods)
        {
                if (m_curNum>1)
                {
                    m_curNum--;
                }
            m_IF.text = m_curNum.ToString();
        }
    }

    // Update is called once per frame
    void Update ()
    {
		// Asset listings make the field read-only, and AddNum and ReduceNum do nothing for them.
		if (m_AC.m_MsgGoods.m_AT==AuctionType.Assets)
        {
            m_IF.readOnly = true;
        }
        else
        {
            m_IF.readOnly = false;
        }
	}
}
