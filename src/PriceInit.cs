/*
 * Each enable resets the goods price on the tagged object's AuctionCtrl to zero.
 */
using UnityEngine;

public class PriceInit : MonoBehaviour
{
    public AuctionCtrl m_AC;
    void OnEnable()
    {
        m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        m_AC.SetGoodsPrice(0);
    }
}
