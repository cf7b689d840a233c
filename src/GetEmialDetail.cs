/*
 * Shows one mail's body and attachments by sending a read request and then checking shared player
 * data every frame until the reply for that mail arrives. SendMsg records the requested id, clears
 * the shared reply id and starts a wait. Update waits for the reply id to match, then fills the
 * texts once. ClickToGetAccessory reuses the last requested id, and GetAccessoryText formats one
 * line per attachment.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 取得邮件详情
/// </summary>
public class GetEmialDetail : MonoBehaviour 
{
    public EmailID m_IndexID;
    public Text m_Detail;
    public Text m_Accessory;
    public PanelManage m_PM;

    /// <summary>
    /// Set in Start and again on each SendMsg, so ClickToGetAccessory needs one of these to have
    /// run first.
    /// </summary>
    private BattleSocket m_Socket;
    /// <summary>
    /// True from SendMsg until Update has copied the matching reply, so the texts are filled only
    /// once per request.
    /// </summary>
    private bool m_WaitDetail;
    
    // Use this for initialization
	void Start () 
    {
        m_Socket = m_PM.GetBattle();
	}
	
    private void OnDisable()
    {
        // Clearing on disable keeps a previous mail's text from showing while the next request is
        // still pending.
        m_Detail.text = string.Empty;
        if (m_Accessory != null)
        {
            m_Accessory.text = string.Empty;
        }
    }
	/// <summary>
    /// 点击发送
    /// </summary>
    /// <param name="index"></param>
	public void SendMsg(EmailID index)
    {
        m_WaitDetail = true;

        BattleEmailRequest _SendMsg = new BattleEmailRequest();
        _SendMsg.m_btType = (byte)EmailRequestType.Email_ReadByApp;
        _SendMsg.m_EmailID.m_btType = index.m_btType;
        _SendMsg.m_EmailID.m_dwID = index.m_dwID;

        m_IndexID.m_btType = index.m_btType;
        m_IndexID.m_dwID = index.m_dwID; 

        // Setting the shared reply id to uint.MaxValue stops Update from matching leftover content
        // until a new reply writes the id. This includes content left over from an earlier read of
        // this same mail.
        PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_objID.m_dwID = uint.MaxValue;

        if (m_Accessory != null)
        {
            m_Accessory.text = string.Empty;
        }

        m_Socket = m_PM.GetBattle();
        m_Socket.SendMessage(_SendMsg, BattleSockeInfo.EMAIL);
    }

	// Update is called once per frame
	void Update () 
    {
        // Only m_dwID is compared, not m_btType.
        if (m_WaitDetail == true && PeopleData.GetInstance().m_BRM != null && PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_objID.m_dwID == m_IndexID.m_dwID)
        lock (PeopleData.GetInstance().m_BRM.m_vecEmail)   // the receive thread writes the id before the content (BattleSocket)
        {
            //更新详情
            m_Detail.text = PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_strContent;
            if (m_Accessory != null && PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_btAccessorySize > 0)
            {
                for (int _I = 0; _I < PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_btAccessorySize; ++_I)
                {
                    // Lines are appended to a text that SendMsg cleared. GetAccessoryText adds a
                    // newline after every entry except the last.
                    m_Accessory.text += this.GetAccessoryText(_I);
                }
            }
            m_WaitDetail = false;
        }
	}

    public void ClickToGetAccessory()
    {
        BattleEmailRequest _GT = new BattleEmailRequest();
        // Uses the id from the most recent SendMsg.
        _GT.m_EmailID = m_IndexID;
        _GT.m_btType = (byte)EmailRequestType.Email_GetAccessory;
        m_Socket.SendMessage(_GT, BattleSockeInfo.EMAIL);
    }

    public string GetAccessoryText(int index)
    {
        string _Description;
        string _TextTitle = string.Empty;
        if (PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_btType == (int)EmailAccess.ext_gold)
        {
            _Description = ParXmlLanguage.LangList[142];
            _TextTitle = PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[0].ToString();
        }
        else if (PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_btType == (int)EmailAccess.ext_jf)
        {
            _Description = ParXmlLanguage.LangList[105];

            _TextTitle = PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[0].ToString(); 
        }
        else if (PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_btType == (int)EmailAccess.ext_sk)
        {
            _Description = "ACET";
            // The second parameter is padded to seven digits, so params 12 and 345 give
            // "12.0000345".
            _TextTitle = PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[0].ToString() + "." + PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[1].ToString("0000000");
        }
        else if (PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_btType == (int)EmailAccess.ext_vehicle)
        {
            _Description = string.Empty;
            _TextTitle = StateValueParse.GetAssetData((int)PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[0]).m_Name;
        }
        else if (PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_btType == (int)EmailAccess.ext_tempitem)
        {
            _Description = string.Empty;
            // param[1] is converted by SocketManage.Math_10To16, and the resulting string is
            // parsed back to an int for the goods lookup. If it does not parse, TryParse leaves 0.
            // param[0] is shown as the count after " * ".
            string _ItemID = SocketManage.Math_10To16((int)PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[1]);
            int NxID;
            int.TryParse(_ItemID, out NxID);
            _TextTitle = StateValueParse.GetGoodsDataByID(NxID).name + " * " + PeopleData.GetInstance().m_BRM.m_sttEmailInfo.mm_objAccess[index].m_dwParam[0].ToString();
        }
        else
        {
            // Unknown types leave both title and description empty, so the line is just the
            // leading text.
            _Description = string.Empty;
        }

        // The line is the prefix text, then the value, then the label. For example, a gold entry
        // with param 500 gives LangList[291] + "500" + LangList[142].
        string _Message = ParXmlLanguage.LangList[291] + _TextTitle + _Description;
        

        

        if (index != PeopleData.GetInstance().m_BRM.m_sttEmailInfo.m_btAccessorySize - 1)
        {
            _Message += "\n";
        }
        return _Message;
    }
}
