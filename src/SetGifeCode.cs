/*
 * Sends a gift code typed by the player over the battle socket and shows the server's answer in a
 * popup. Replies arrive through the static m_GetValue queue. Update takes one entry per frame and
 * maps it to a message from LangList, and showing any message hides this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;
using DG.Tweening;

public class SetGifeCode : MonoBehaviour
{
    public GameObject m_CodeObj;
    public PanelManage m_PM;
    protected string m_Code;
    BattleSocket m_Socket;
    // Use this for initialization
    void Start()
    {

    }

    public void SetCode(string text)
    {
        m_Code = text;
    }
    public void SendCode()
    {
        // A null or empty code never reaches the server, and message 93 is shown instead.
        if (m_Code == string.Empty || m_Code == null)
        {
            InsaCode(ParXmlLanguage.LangList[93]);
            return;
        }
        else
        {
            BattleGiftCode BDO = new BattleGiftCode();
            BDO.m_strCode = m_Code;
            // The length sent is the byte count under Encoding.Default, not the character count.
            BDO.m_Len_strCode = (ushort)System.Text.Encoding.Default.GetBytes(BDO.m_strCode).Length;
            m_Socket = m_PM.GetBattle();
            m_Socket.SendMessage(BDO, BattleSockeInfo.GIFE_CODE);
        }
    }
    /// <summary>
    /// Because it is static, it can be filled without a reference to this component. Entries wait
    /// while this object is inactive, since Update only runs while it is active.
    /// </summary>
    static public Queue<GifeCodeReceType> m_GetValue = new Queue<GifeCodeReceType>();

    // Update is called once per frame
    void Update()
    {
        if (m_GetValue.Count != 0)
        {
            GifeCodeReceType RecInfo = m_GetValue.Dequeue();
            switch (RecInfo)
            {
                case GifeCodeReceType.ERROR_GIFTCODE_GETCODE:
                    InsaCode(ParXmlLanguage.LangList[94]);
                    break;
                case GifeCodeReceType.ERROR_GIFTCODE_INVALIDATE:
                    InsaCode(ParXmlLanguage.LangList[95]);
                    break;
                case GifeCodeReceType.ERROR_GIFTCODE_MAILFAILED:
                    InsaCode(ParXmlLanguage.LangList[96]);
                    break;
                case GifeCodeReceType.ERROR_GIFTCODE_NOCODE:
                    InsaCode(ParXmlLanguage.LangList[97]);
                    break;
                case GifeCodeReceType.ERROR_GIFTCODE_PAUSECLOSE:
                    InsaCode(ParXmlLanguage.LangList[98]);
                    break;
                case GifeCodeReceType.ERROR_GIFTCODE_RANGE:
                    InsaCode(ParXmlLanguage.LangList[99]);
                    break;
                case GifeCodeReceType.ERROR_GIFTCODE_SUCCESS:
                    InsaCode(ParXmlLanguage.LangList[100]);
                    break;
                default:
                    Debug.Log("Error Code By GiftDoe");
                    break;
            }
        }
    }
    public void InsaCode(string txt)
    {
        m_CodeObj.SetActive(true);
        m_CodeObj.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        // The popup starts at scale zero and grows to full size over 0.4 seconds, and then the
        // input panel deactivates itself.
        m_CodeObj.GetComponent<RectTransform>().DOScale(new Vector3(1, 1, 1), 0.4f);
        m_CodeObj.transform.GetChild(0).GetComponent<Text>().text = txt;
        this.gameObject.SetActive(false);
    }
}
