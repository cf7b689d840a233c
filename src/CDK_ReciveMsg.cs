/*
 * Handles CDK replies from the static queue, one per frame, opening result window 1 on success or
 * error window 2 with a localized reason otherwise. Success and ALREADYACT both set
 * CDKIsACT.CDK_Act and append the role to the record file that CDKIsACT.Read_bCDK parses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
public class CDK_ReciveMsg : MonoBehaviour
{
    private CDK_WindowManager Man;
    public static Queue<BattleRecieveCDKMsg> m_QueenCDK = new Queue<BattleRecieveCDKMsg>();
    public Text CDKErrorTip;
    public enum CDK_RecieveMsgType
    {
        SUC=0,
        CDKERROR,
        CDKLOSE,
        ALREADYACT
    }
    private void Start()
    {
        Man = this.gameObject.GetComponent<CDK_WindowManager>();
    }
    private void OnEnable()
    {
        // Clearing on enable drops replies left from earlier, so only replies that arrive after
        // the panel opens are shown; CDKIsACT reads the same queue.
        m_QueenCDK.Clear();
    }
    private void Update()
    {
        if (m_QueenCDK.Count != 0)
        {
            BattleRecieveCDKMsg TempCDK = m_QueenCDK.Dequeue();
            if (TempCDK.m_bResult== (int)CDK_RecieveMsgType.SUC)
            {
                Write_bCDK();
                CDKIsACT.CDK_Act = true;
                Man.OpenWin(1);
            }
            else
            {
                Man.OpenWin(2);
                switch ((CDK_RecieveMsgType)TempCDK.m_bResult)
                {
                    case CDK_RecieveMsgType.CDKERROR:
                        CDKErrorTip.text = ParXmlLanguage.LangList[129];
                        break;
                    case CDK_RecieveMsgType.CDKLOSE:
                        CDKErrorTip.text = ParXmlLanguage.LangList[130];
                        break;
                    case CDK_RecieveMsgType.ALREADYACT:
                        CDKErrorTip.text = ParXmlLanguage.LangList[131];
                        CDKIsACT.CDK_Act = true;
                        Write_bCDK();
                        break;
                    default:
                        break;
                }
            }
        }
    }
    public void Write_bCDK()
    {
        // This appends and never rewrites, so the same role can appear more than once; the reader
        // stops at the first match. For example, role 42 adds {42_1}.
        string writeStr = "{" + PeopleData.GetInstance().m_Attribute.m_dwRoleID + "_" + 1 + "}";

        StreamWriter PlayerB_Write = new StreamWriter(Application.persistentDataPath + "/b_CDK.yy", true);
        PlayerB_Write.Write(writeStr);
        PlayerB_Write.Close();
    }
}
