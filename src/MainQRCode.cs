/*
 * Shows the player's wallet address on the main screen as shortened text, as full text and as a QR
 * texture. On the first enable where the ID-card verify flag is 1 or 2, it sends a wallet-open
 * request through the battle socket and sets m_Recieve. Update then polls the shared reply queue
 * BattleSocketMsg.Ins.m_Msg_RWI and hands the first reply to RecMsg. RecMsg stores the address in
 * m_BackLocation and the static WalletQR.QR_WalletLocation, then GetLocation draws it. Later
 * enables skip the request and redraw from m_BackLocation.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面显示二维码 钱包
/// </summary>
public class MainQRCode : MonoBehaviour
{
    public Text m_Text;

    public RawImage m_RawImage;

    public Text m_QRText;
    //发送战斗事件
    protected BattleTransMsg m_BRTM;

    protected BattleSocket m_BattleSocket;

    /// <summary>
    /// 先前保留的地址
    /// </summary>
    public string m_BackLocation;

    //是否请求钱包地址
    public bool m_Recieve;

    //是否第一次执行
    public bool m_Send;

    private void Awake()
    {
        // Clears the shared static address before any reply arrives, and m_BackLocation starts
        // from that empty value.
        WalletQR.QR_WalletLocation = string.Empty;
        m_BackLocation = WalletQR.QR_WalletLocation;
        // While true, the next OnEnable may send the open request.
        m_Send = true;
    }

    void OnEnable()
    {
        if (m_Send)
        {
            // With any other verify value, nothing is sent and m_Send stays true, so the request
            // is tried again on the next enable.
            if (PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 1 || PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 2)
            {
                SendMsg();
                m_Send = false;
                m_Recieve = true;
            }
        }
        else
        { 
            GetLocation();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Recieve)
        {
            // Peek leaves the reply in the queue, and only RecMsg decides whether to dequeue it.
            // m_Recieve is cleared first, so only one reply is handled per request.
            if (BattleSocketMsg.Ins.m_Msg_RWI.Count != 0)
            {
                m_Recieve = false;
                RecMsg(BattleSocketMsg.Ins.m_Msg_RWI.Peek());
            }
        }
    }

    #region Recieve msg
    //客户端发送战斗信息
    public void SendMsg()
    {
        m_BRTM = new BattleTransMsg();
        m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_Open_;
        m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
        m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
    }
    //客户端解析战斗信息
    public void RecMsg(RecieveWalletInfo RWI)
    {
        if(RWI == RecieveWalletInfo._Transaction_Result_Open_)
        {
            m_BackLocation = BattleSocketMsg.Ins.m_BRTM.str_Adress;
            WalletQR.QR_WalletLocation = m_BackLocation;
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        else if(RWI == RecieveWalletInfo._Transaction_Result_Not_Open_)
        {
            m_BackLocation = string.Empty;
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        else
        {
            // Any other reply type is not dequeued here and stays in the shared queue, but the
            // shown address is cleared.
            m_BackLocation = string.Empty;
        }

        GetLocation();
    }
    #endregion


    public void GetLocation()
    {
        if(m_BackLocation != string.Empty)
        {
            m_Text.gameObject.SetActive(true);
            // Shows the first 7 and last 7 characters joined by five dots. For a 42-character
            // address that is characters 0–6 and 35–41. The address must have at least 7
            // characters.
            m_Text.text = m_BackLocation.Substring(0, 7) + "....." + m_BackLocation.Substring(m_BackLocation.Length - 7, 7);
            m_QRText.text = m_BackLocation;
            try
            {
                do
                {
                    // Calls QRHelper with size argument 256 again until it returns a non-null
                    // texture.
                    m_RawImage.texture = QRHelper.GetQRTexturn(m_BackLocation, 256);
                } while (m_RawImage.texture == null);
                
            }
            catch(System.Exception)
            {
                throw;
            }
        }
    }

}
