/*
 * Toggle that brings up m_MyPanel and passes interactivity to the other toggle. disState decides
 * which panel shows on enable and how m_Tog is left on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAuctionToggle : ToggleState
{
    public GameObject m_MyPanel;
    public GameObject m_OtherPanel;
    public bool disState;

    void OnEnable()
    {
        if(disState)
        {
            this.m_MyPanel.SetActive(false);
            this.m_OtherPanel.SetActive(true);
        }
    }
    public override void ValueChange(bool val)
    {
        m_MyPanel.SetActive(true);
        m_OtherPanel.SetActive(false);
        m_Tog.interactable = !val;
        m_otherTog.interactable = val;
    }

    void OnDisable()
    {
        m_Tog.interactable = disState;
        m_Tog.isOn = !disState;
    }
}
