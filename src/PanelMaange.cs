using UnityEngine;

/// <summary>
/// Login-scene panel manager (tag "PanelManage"): one request at a time moves from the current
/// panel to the next, indexed by PanelName.
/// </summary>
public class PanelMaange : MonoBehaviour
{
    /// <summary>
    /// Indexed by PanelName cast to int (INDEX to SUCCESS_CHANGE).
    /// </summary>
    public GameObject[] m_Panels;
    public PanelName m_curPanel = PanelName.INDEX;
    public PanelName m_nextPanel = PanelName.NULL_PANEL;

    /// <summary>
    /// Only one request is queued; calls are ignored while one is pending.
    /// </summary>
    public void SetPanel(int next)
    {
        if (m_nextPanel == PanelName.NULL_PANEL)
        {
            m_nextPanel = (PanelName)next;
        }
    }

    public void SetNexPanelByName(PanelName name)
    {
        if (m_nextPanel == PanelName.NULL_PANEL)
        {
            m_nextPanel = name;
        }
    }

    void Update()
    {
        if (m_nextPanel != PanelName.NULL_PANEL && m_curPanel != m_nextPanel)
        {
            m_Panels[(int)m_nextPanel].SetActive(true);
            if (m_curPanel != PanelName.NULL_PANEL)
            {
                m_Panels[(int)m_curPanel].SetActive(false);
            }
            m_curPanel = m_nextPanel;
        }
        m_nextPanel = PanelName.NULL_PANEL;
    }
}
