/*
 * Button handler that switches the panel manager to the auction panel and then sets the static
 * AuctionManage.isOpenSell flag to true.
 */
using UnityEngine;

public class AssetToAuction : MonoBehaviour
{
    public PanelManage m_PM;
    // Use this for initialization
    void Start()
    {
        m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
    }
    public void GoAuction()
    {
        //跳转到拍卖界面
        m_PM.GoPanelByName(MainPanelName.Auction);
        AuctionManage.isOpenSell = true;
    }
}
