/*
 * Closes the bag, switches the main panel to the auction panel and raises the static
 * AuctionManage.isOpenSell flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagToAuction : MonoBehaviour
{
    public PanelManage m_PM;
    // Use this for initialization
    void Start()
    {
        // Found by tag in Start, so GoAuction relies on Start having run first.
        m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
    }

    public void GoAuction()
    {
        GameObject.FindGameObjectWithTag("BagInter").GetComponent<BagMoveAnim>().CloseBag();
        m_PM.GoPanelByName(MainPanelName.Auction);
        AuctionManage.isOpenSell = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
