/*
 * Pushes its game object onto the tagged AuctionBack component when enabled and pops from it when
 * disabled.
 */
using UnityEngine;

public class AuctionPeek : MonoBehaviour
{
    public AuctionBack m_PanelAB;

    private void OnEnable()
    {
        if (m_PanelAB == null)
        {
            m_PanelAB = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionBack>();
        }
        m_PanelAB.AddObj(this.gameObject);
    }

    private void OnDisable()
    {
        m_PanelAB.PopObj();
    }
}
