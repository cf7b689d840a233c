/*
 * Lets a player enter and submit a new role name. WriteNewID stores the typed text, and Update
 * mirrors it into a label every frame. SendIDChangeMsg checks the name with NameLimit, then sends
 * a confirm-name request over the battle socket taken from the PanelManage-tagged object. If a
 * check fails, it spawns a Tip prefab with a localized message under the WalletTips-tagged
 * transform and sends nothing. SendIDChangePayMsg sends the pay-for-rename request for the same
 * NewID.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ID_ChangeMsg : MonoBehaviour
{
    public GameObject Tip;
    /// <summary>
    /// Parent for spawned tips, set in OnEnable, so it stays null until the component has been
    /// enabled once.
    /// </summary>
    Transform Pos;

    public bool NameLimitBool = false;
    int nameLength;
    public string NewID;
    public Text NewID_UPDATE;
    public BattleChangeIDMsg m_BCIM;
    protected  BattleSocket m_BattleSocket;

   

    void OnEnable()
    {
        Pos = GameObject.FindGameObjectWithTag("WalletTips").transform;
        // Clears the previous check result so that an earlier name cannot pass for a new one.
        NameLimitBool = false;
        NewID = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame, so the label follows NewID without a change event; a null NewID
        // adds nothing after the colon.
        NewID_UPDATE.text = ParXmlLanguage.LangList[57] + "：<color=#63a5ff>" + NewID + "</color>";
    }

    void OnDisable()
    {
        NewID = null;
    }

    public void SendIDChangeMsg()
    {
        // NameLimit must run before the branches below, since they read NameLimitBool and nameLength.
        // An empty or null name skips it, so the stale values are never used.
        if (NewID != null && NewID != "")
        {
            NameLimit();
        }
        if (NewID == null || NewID == "")
        {
            GameObject tip_go = GameObject.Instantiate(Tip, Pos);
            tip_go.GetComponent<Text>().text = ParXmlLanguage.LangList[58];
            tip_go.transform.localScale = new Vector3(1, 1, 1);
            // As the last sibling, the tip draws on top of the other children of the tip parent.
            tip_go.GetComponent<RectTransform>().SetAsLastSibling();
            tip_go.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
        }
        else if (NameLimitBool == false)
        {
            // Reached when NameLimit met a character outside the digits, the ASCII letters and the
            // CJK range.
            GameObject tip_go = GameObject.Instantiate(Tip, Pos);
            tip_go.GetComponent<Text>().text = ParXmlLanguage.LangList[59];
            tip_go.transform.localScale = new Vector3(1, 1, 1);
            tip_go.GetComponent<RectTransform>().SetAsLastSibling();
            tip_go.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
        }
        else if (nameLength > 14 || nameLength < 4)
        {
            // The weighted length must be from 4 to 14 inclusive: seven CJK characters give 14 and
            // pass, and eight give 16 and fail.
            GameObject tip_go = GameObject.Instantiate(Tip, Pos);
            tip_go.GetComponent<Text>().text = ParXmlLanguage.LangList[60];
            tip_go.transform.localScale = new Vector3(1, 1, 1);
            tip_go.GetComponent<RectTransform>().SetAsLastSibling();
            tip_go.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
        }
        else
        {
            m_BCIM = new BattleChangeIDMsg();
            // Marks the request as a name confirmation; SendIDChangePayMsg uses the pay-for-rename
            // handle type instead.
            m_BCIM.m_HandleTpe = (byte)ID_Change.SendMsg._HandleType_Confirm_Name_;
            m_BCIM.m_strRoleName = NewID;
            m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
            m_BattleSocket.SendMessage(m_BCIM, BattleSockeInfo.ID_CHANGE);
        }
    }

    public void SendIDChangePayMsg()
    {
        // Sends NewID as it stands, because no NameLimit or length check runs on this path.
        m_BCIM = new BattleChangeIDMsg();
        m_BCIM.m_HandleTpe = (byte)ID_Change.SendMsg._HandleType_Pay_For_ReName_;
        m_BCIM.m_strRoleName = NewID;
        m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
        m_BattleSocket.SendMessage(m_BCIM, BattleSockeInfo.ID_CHANGE);
    }

    public void WriteNewID(string str)
    {
        NewID = str;
    }

    /// <summary>
    /// For an 11-character NewID, the flag ends false if every character is an ASCII digit, and
    /// true at the first non-digit; any other length leaves NameLimitBool unchanged.
    /// </summary>
    void NameLimitPhoneNumber()
    {
        char[] strArr = NewID.ToCharArray();
        if (strArr.Length == 11)
        {
            for (int i = 0; i < strArr.Length; i++)
            {
                NameLimitBool = true;
                if (strArr[i] >= 0x0030 && strArr[i] <= 0x0039)
                {
                    NameLimitBool = false;
                    continue;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Accepts only ASCII digits, ASCII letters and CJK characters in U+4E00..U+9FA5; it stops at
    /// the first other character, leaving NameLimitBool false. A CJK character adds 2 to nameLength and
    /// any other accepted character adds 1, so "ab中" gives 4.
    /// </summary>
    void NameLimit()
    {
        nameLength = 0;
        char[] strArr = NewID.ToCharArray();
        for (int i = 0; i < strArr.Length; i++)
        {
            if (strArr[i] >= 0x0030 && strArr[i] <= 0x0039)
            {
                NameLimitBool = true;
                nameLength += 1;
                continue;
            } 
            NameLimitBool = false;
            if (strArr[i] >= 0x0041 && strArr[i] <= 0x005A )
            {
                NameLimitBool = true;
                nameLength += 1;
                continue;
            } 
            NameLimitBool = false;
            if (strArr[i] >= 0x0061 && strArr[i] <= 0x007A )
            {
                NameLimitBool = true;
                nameLength += 1;
                continue;
            } 
            NameLimitBool = false;
            if (strArr[i] >= 0x4E00 && strArr[i] <= 0x9FA5)
            {
                nameLength += 2;
                NameLimitBool = true;
                continue;
            }
            // An unaccepted character stops the scan here with NameLimitBool already false, and
            // nameLength counts only the characters before it.
            break;
        }
    }

}
