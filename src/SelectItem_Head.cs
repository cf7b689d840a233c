/*
 * Row for the searched item. Init reads m_AM.m_FindSelectId, treats five-digit ids as Assets and
 * others as Goods, and sends no price request.
 */
using UnityEngine;

public class SelectItem_Head : SelectItem {
    public override void Init()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        SetAttribute((int)m_AM.m_FindSelectId, m_AM.m_FindSelectId.ToString().Length == 5 ? AuctionType.Assets : AuctionType.Goods);
        UpdateData();
    }
}
