/*
 * Tracks the current, previous and next main panel as MainPM values, starting on WALLET with both
 * previous and next set to NIL.
 */
using UnityEngine;

public class MainPanelManage : MonoBehaviour
{
    public MainPM m_curMain;
    public MainPM m_preMain;
    public MainPM m_nextMain;
    public GameObject[] m_curMainPanel;
	void Start ()
    {
        m_curMain = MainPM.WALLET;
        m_preMain = MainPM.NIL;
        m_nextMain = MainPM.NIL;
    }
    public void GoPanelByInt(int index)
    {
        
    }
    void Update ()
    {

    }
}
