using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "get code" button of the Login scene: PhoneCode enables it for an 11-digit phone number
/// and starts the resend countdown when a code is sent.
/// </summary>
public class SendCode : MonoBehaviour
{
    //是否可以点击开关
    //0 不可点击状态
    //1 可点击状态
    //2 倒计时状态
    public int m_UnClick;

    //倒计时时间
    public float m_backTime = 60;

    //当前的按钮
    public Button m_curBt;

    //倒计时按钮
    public Text m_nText;

    void Update()
    {
        if (m_UnClick == 2)
        {
            m_curBt.enabled = false;
            // Shown as the floor of the remaining seconds, so 59.7 reads "59".
            m_backTime -= Time.deltaTime;
            m_nText.text = Mathf.Floor(m_backTime).ToString();
            if (m_backTime <= 0)
            {
                m_curBt.enabled = true;
                m_UnClick = 1;
                m_backTime = 60;
            }
        }
        else if (m_UnClick == 1)
        {
            if (m_nText.text != ParXmlLanguage.LangList[206])
            {
                m_nText.text = ParXmlLanguage.LangList[206];
            }
            m_curBt.enabled = true;
        }
        else
        {
            // State 0 or any other value keeps the button disabled.
            m_curBt.enabled = false;
        }
    }
}
