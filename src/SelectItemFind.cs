/*
 * Search result row whose click picks its item for the find filter. It records the id and name on
 * the manager, sets FindType.Finding, refreshes the input field and closes the find panel.
 */
using UnityEngine;

public class SelectItemFind : SelectItem {

    public override void ClickGo()
    {
        m_AM.m_FindSelectId = (uint)m_curId;
        m_AM.m_FT = FindType.Finding;
        if (m_AT == AuctionType.Assets)
        {
            m_AM.m_FindContent = StateValueParse.GetAssetData(m_curId).m_Name;
        }
        else
        {
            m_AM.m_FindContent = StateValueParse.GetGoodsDataByID(m_curId).name;
        }
        m_AM.SetInputField();
        m_AM.m_FC.m_FindPanel.SetActive(false);
    }
}
