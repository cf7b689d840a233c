/*
 * Sends client requests over the battle socket taken from PanelManage, shows floating text under
 * the Canvas, and tracks whether the game has gone to the background. Unity calls OnEnable before
 * Start, so OnEnable looks PanelManage up itself while it is still null and caches the socket;
 * Start then looks up PanelManage and the Canvas again. InBg and OutBg work as a pair, since OutBg
 * sends only after InBg has set m_isInBg.
 */
using UnityEngine;
using Battle_Message;
using UnityEngine.UI;
using System.Text;
public class SocketManage : MonoBehaviour
{

    public PanelManage m_PM;

    private BattleSocket m_Socket;//  Socket 

    public GameObject m_TextPrefab;
    private Transform m_Par;

    //------------------------------------------
    // 判断是否在游戏后台了
    public bool m_isInBg;
    void Start()
    {
        m_isInBg = false;
        m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
        m_Par = GameObject.Find("Canvas").transform;
    }
    void OnEnable()
    {
        if (m_PM == null)
        {
            m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
        }
        m_Socket = m_PM.GetBattle();
    }
    /// <summary>
    /// Unlike the other senders, this method asks PanelManage for the socket on each call rather
    /// than using the cached m_Socket.
    /// </summary>
    public void GetAssetList()//获取物品总数
    {
        GameInfoSend askInfoMsg = new GameInfoSend();
        askInfoMsg.m_btUpdateType = 7;
        askInfoMsg.m_mIndexGarage = 0;
        m_PM.GetBattle().SendMessage(askInfoMsg, BattleSockeInfo.GAME_STATE);
    }
    public void GetLockAcet()//发送获取ACET和锁定数
    {
        BattleAuctionList MyAucMsg = new BattleAuctionList();
        MyAucMsg.m_btHandleType = 4;
        m_Socket.SendMessage(MyAucMsg, BattleSockeInfo.AuctionList);
    }
    public void InitText(string str)
    {
        GameObject go = Instantiate(m_TextPrefab,m_Par);
        go.transform.localPosition=Vector3.zero;
        go.GetComponent<Text>().text = str;
    }
    public void InitTextByIndex(int num)
    {
        GameObject go = Instantiate(m_TextPrefab, m_Par);
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<Text>().text = ParXmlLanguage.LangList[num];
    }

    /// <summary>
    /// Gives lowercase hex, with two's complement for negatives: 255 gives "ff" and -1 gives
    /// "ffffffff"; Math_16To10 reverses this, so "ffffffff" gives -1.
    /// </summary>
    public static string Math_10To16(int value)
    {
        return System.Convert.ToString(value, 16);
    }
    public static int Math_16To10(string hex)
    {
        return System.Convert.ToInt32(hex, 16);
    }
    // 编码转换 GB2312 to UTF-8
    public static string GB2312ToUTF_8(string str)
    {
        System.Text.Encoding gb2312, utf8;
        gb2312 = System.Text.Encoding.GetEncoding("gb2312");
        utf8 = System.Text.Encoding.GetEncoding("utf-8");
        // Characters that GB2312 cannot hold are replaced by the encoder's fallback before the
        // bytes are converted to UTF-8 and decoded.
        byte[] tmp1 = gb2312.GetBytes(str);
        byte[] tmp2 = System.Text.Encoding.Convert(gb2312, utf8, tmp1);
        return utf8.GetString(tmp2);
    }

    public void InBg()
    {
        m_isInBg = true;
        BackgroundSocket backMsg = new BackgroundSocket();
        backMsg.m_btHandleType = 0;
        m_Socket.SendMessage(backMsg, BattleSockeInfo.Background);
    }
    /// <summary>
    /// Repeated calls send handle type 1 only once, and nothing is sent if InBg was never called.
    /// </summary>
    public void OutBg()
    {
        if (m_isInBg == true)
        {
            m_isInBg = false;
            BackgroundSocket backMsg = new BackgroundSocket();
            backMsg.m_btHandleType = 1;
            m_Socket.SendMessage(backMsg, BattleSockeInfo.Background);
        }
    }

    void Update()
    {

    }
}
