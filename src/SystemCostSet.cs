/*
 * Shows the cost of the chosen clearing option and starts that run through KRManage when the
 * player confirms.
 */
using UnityEngine;
using UnityEngine.UI;
public class SystemCostSet : MonoBehaviour
{
    public Text m_tex;
    public int m_index;
    public KRManage m_KRM;
    // Use this for initialization
    void Start()
    {

    }

    public void SetText(int index)
    {
        m_index = index;
        float money = StateValueParse.m_KRData.m_KRDataList[index].m_money;
        int rmb = StateValueParse.m_KRData.m_KRDataList[index].m_rmb;
        // Money is checked first, so an entry with both prices shows only ACET. When both are zero
        // the text is left unchanged.
        if (money != 0)
            m_tex.text = ParXmlLanguage.LangList[101] + " <color=#f2b100>" + money + "</color> ACET";
        else if (rmb != 0)
            m_tex.text = ParXmlLanguage.LangList[101] + " <color=#f2b100>" + rmb + "</color> "+ParXmlLanguage.LangList[50];
    }
    /// <summary>
    /// Uses the index from the last SetText call.
    /// </summary>
    public void SetSendMsg()
    {
        if (m_KRM != null)
            m_KRM.StartClear(m_index);
        this.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
