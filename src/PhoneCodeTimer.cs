/*
 * Drives the countdown on a "get verification code" button for one of three code kinds. m_UnClick
 * holds the state: at 2 the button is disabled and shows the whole seconds left, at 1 it shows a
 * localized label and is enabled, and any other value keeps it disabled. On enable it resumes the
 * time left that SendCodeTimer.m_backTime stores for its kind. On disable it writes an unfinished
 * countdown back, so the countdown keeps running across panel switches while SendCodeTimer lowers
 * it.
 */
using UnityEngine;
using UnityEngine.UI;


public class PhoneCodeTimer : MonoBehaviour
{
    //是否可以点击开关
    //0 不可点击状态
    //1 可点击状态
    //2 倒计时状态
    public int m_UnClick;

    //倒计时时间
    public float m_backTime;

    //产生的钱包索引
    //每个victory下的索引
    public enum CodeType
    {
        /// <summary>
        /// The order matters: the underlying values 0, 1 and 2 are used as indexes into
        /// SendCodeTimer.m_backTime.
        /// </summary>
        WalletFirst,
        WalletTrans,
        ForgetTrans
    }
    [SerializeField]
    public CodeType m_CodeType;

    //当前的按钮
    public Button m_curBt;

    //倒计时按钮
    public Text m_nText;

    //资源
    public Sprite[] m_spr;

    //用于第二次请求的静态，因为第二次请求要延迟 不应该跟Send放在一起，已防止发送验证码时弹出提醒窗口之后 不知道获取验证码
    public static CodeType ResetCodeType;

    #region InitialPhoneCode
    private void OnEnable()
    {
        IntPhoneCode();
    }
    #endregion

    #region ButtonClickTimer
    private void Update()
    {
        if (m_UnClick == 2)
        {
            if (m_curBt)
            {
                // Sprite 0 is shown during the countdown and sprite 1 once the button is clickable
                // again.
                m_curBt.image.overrideSprite = m_spr[0];
                m_curBt.enabled = false;
            }
            m_backTime -= Time.deltaTime;
            // Floor turns 59.7 seconds into "59".
            m_nText.text = Mathf.Floor(m_backTime).ToString();
            if (m_backTime <= 0)
            {
                // When the countdown ends, the button returns to state 1 and the timer is set back
                // to a full 60 for the next countdown.
                m_curBt.enabled = true;
                m_UnClick = 1;
                m_backTime = 60;
            }

        }
        else if (m_UnClick == 1)
        {
            // The text is compared before assigning, so it is not reassigned every frame.
            if (m_nText.text != ParXmlLanguage.LangList[206])
            {
                m_nText.text = ParXmlLanguage.LangList[206];
            }
            if (!m_curBt.enabled)
            {
                m_curBt.enabled = true;
                m_curBt.image.overrideSprite = m_spr[1];
            }
            else
            {
                m_curBt.image.overrideSprite = m_spr[1];
            }
        }
        else
        {
            m_curBt.enabled = false;
        }
    }
    #endregion

    #region InitialPhoneCodeEx
    public void IntPhoneCode()
    {
        // The current kind is recorded in the static ResetCodeType before its timer state is
        // loaded.
        ResetCodeType = m_CodeType;
        // Each case passes the kind's own enum value as the slot index.
        switch (m_CodeType)
        {
            case CodeType.WalletFirst:
                PhoneCodeTypeInt(0);
                break;
            case CodeType.WalletTrans:
                PhoneCodeTypeInt(1);
                break;
            case CodeType.ForgetTrans:
                PhoneCodeTypeInt(2);
                break;
        }
    }
    #endregion

    #region  Circle Ont
    /// <summary>
    /// 如果上次的时间小于60s 那么就要使用之前的时间
    /// </summary>
    /// <param name="index"></param>
    public void PhoneCodeTypeInt(int index)
    { 
        // A stored 23.4 resumes the countdown at 23.4 in state 2. A stored value of 0 or less
        // gives a full 60 and a clickable button.
        if (SendCodeTimer.m_backTime[index] > 0)
        {
            m_backTime = SendCodeTimer.m_backTime[index];
            m_UnClick = 2;
        }
        else
        {
            m_backTime = 60;
            m_UnClick = 1;
        }
    }
    #endregion

    #region 发送验证码
    /// <summary>
    /// 重设手机验证码有效时间
    /// </summary>
    public static void ResetPhoneCodeTime()
    {
        // Uses the same 300 seconds that SendCodeTimer.GetTime starts with. SendCodeTimer.Update
        // clears PhoneCode.m_Code once this runs out.
        SendCodeTimer.UsefulTime = 300;
    }
    /// <summary>
    /// 重设时间
    /// </summary>
    public void ResetTime()
    {
        // Makes the button clickable again, but leaves the shared slot in SendCodeTimer unchanged.
        m_backTime = 60;
        m_UnClick = 1;
    }
    #endregion

    #region DisEable
    private void OnDisable()
    {
        // Only a countdown that has started (below 60) is saved. Otherwise the slot keeps whatever
        // value SendCodeTimer has been counting down.
        if(m_backTime < 60)
        {
            SendCodeTimer.m_backTime[(int)m_CodeType] = m_backTime;
        }
    }
    #endregion
}
