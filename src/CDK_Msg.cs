/*
 * Validates a typed CDK and sends it with the account over the battle socket, or only shows a tip
 * when a code is already activated. OnEnable chooses between these modes and resets the click
 * guard. OnClick runs CDKInputJudge and either opens error window 2 with a localized message or
 * sends the code once.
 */
using UnityEngine;
using UnityEngine.UI;
public class CDK_Msg : MonoBehaviour
{
    protected BattleCDKMsg m_BCDK=null;
    protected BattleSocket m_BattleSocket=null;
    private string CDK;
    public enum CDKInputType
    {
        Null=0,
        NULLERROR,//CDK为空
        LENGTHERROR,//CDK长度不为8
        SUC//正常
    }
    private CDKInputType m_InputErrorType;//输入种类
    private bool Is_Click;//防止多次点击

    private CDK_WindowManager WindowManager;//窗口管理

    public Text m_Text;//提示框里显示的文字
    public GameObject obj_;

    private Transform Pos;
    private void OnEnable()
    {
        Pos = GameObject.FindGameObjectWithTag("WalletTips").transform;
        // When a code is already activated, this panel closes itself and spawns a floating tip
        // with text 127 under the WalletTips object, at local y -386 as the last sibling. The Top
        // slider is left untouched in this case.
        if (CDKIsACT.CDK_Act)
        {
            this.gameObject.SetActive(false);
            GameObject tempG = GameObject.Instantiate(obj_,Pos);
            tempG.GetComponent<Text>().text = ParXmlLanguage.LangList[127];
            tempG.transform.localScale = new Vector3(1, 1, 1);
            tempG.GetComponent<RectTransform>().SetAsLastSibling();
            tempG.GetComponent<Transform>().localPosition = new Vector3(0, -386, 0);
            return;
        }

        GameObject.FindGameObjectWithTag("Top").GetComponent<SliderControl>().enabled = false;
        WindowManager = this.gameObject.GetComponent<CDK_WindowManager>();
        Is_Click = true;
        m_InputErrorType = CDKInputType.Null;
    }
    public void OnClick()
    {
        switch (CDKInputJudge())
        {
            case CDKInputType.Null:
                break;
            case CDKInputType.NULLERROR:
                WindowManager.OpenWin(2);
                m_Text.text = ParXmlLanguage.LangList[128];
                break;
            case CDKInputType.LENGTHERROR:
                WindowManager.OpenWin(2);
                m_Text.text = ParXmlLanguage.LangList[129];
                break;
            case CDKInputType.SUC:
                // Is_Click stays false after one send until the panel is enabled again, so
                // repeated clicks send no further messages.
                if (Is_Click)
                {
                    m_BCDK = new BattleCDKMsg();
                    m_BCDK.m_strCDK = CDK;
                    m_BCDK.m_strAcc = PeopleData.GetInstance().m_curAcc.m_Account;
                    m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
                    m_BattleSocket.SendMessage(m_BCDK, BattleSockeInfo.CDK);
                    Is_Click = false;
                }
                break;
            default:
                break;
        }
    }
    public void WriteCDK(string str)
    {
        CDK = str;
    }
    private CDKInputType CDKInputJudge()
    {
        if (CDKIsACT.CDK_Act)
        {
            m_InputErrorType = CDKInputType.Null;
            return m_InputErrorType;
        }

        // For example, null or "" gives NULLERROR, "ABC" gives LENGTHERROR and "ABCD1234" gives
        // SUC; no character checks are made.
        if (CDK == null||CDK==string.Empty)
        {
            m_InputErrorType = CDKInputType.NULLERROR;
        }
        else if (CDK.Length!=8)
        {
            m_InputErrorType = CDKInputType.LENGTHERROR;
        }
        else
        {
            m_InputErrorType = CDKInputType.SUC;
        }

        return m_InputErrorType;
    }
}
