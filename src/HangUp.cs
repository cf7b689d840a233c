/*
 * Holds the global auto-run switch in the static m_isHandUp, which CarControl and EndImaAnim read.
 * SetHandup flips it. Turning it on records the current ACET; turning it off opens m_Obj and shows
 * the ACET gained since then.
 */
using OurGame.GlobalVariable;
using UnityEngine.UI;
using UnityEngine;

public class HangUp : MonoBehaviour
{

    public static bool m_isHandUp;

    // Use this for initialization
    void Start()
    {
        m_isHandUp = false;
        m_GetReward = (int)PeopleData.GetInstance().m_Attribute.m_dwACET;
    }
    public Text m_upTxt;

    public int m_GetReward;

    public static int m_curID = 3;
    public GameObject m_Obj;
    public void SetID(int id) {
        // The stored value is one less than the argument; SetID(4) makes m_curID 3.
        m_curID = id - 1;
    }

    /// <summary>
    /// Baseline 100 ACET when switched on and 130 when switched off shows a gain of 30.
    /// </summary>
    public void SetHandup()
    {
        m_isHandUp = !m_isHandUp;
        if (!m_isHandUp)
        {
            OpenWin();
            m_MidTxt.text = "当前收益:" + ((int)PeopleData.GetInstance().m_Attribute.m_dwACET - m_GetReward);
        }
        if (m_isHandUp)
        {
            m_GetReward = (int)PeopleData.GetInstance().m_Attribute.m_dwACET;
        }

    }

    public void OpenWin() {
        m_Obj.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {

    }
    private void LateUpdate()
    {
        if (m_isHandUp)
        {
            m_upTxt.text = "挂机中..";
        }
        else {
            m_upTxt.text = "停止中..";
        }
    }

    public Text m_MidTxt;
}
