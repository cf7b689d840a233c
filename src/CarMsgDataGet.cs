/*
 * Fills one mission detail panel from the StateValueParse.m_KRData.m_KRDataList entry chosen by
 * SetIndex. The panel shows the description, duration, cost, name, point and ACET ranges and the
 * vehicle names. SetGoOut then either opens the cost dialog or, for a free entry, asks KRManage to
 * start at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using OurGame.GlobalVariable;

public class CarMsgDataGet : MonoBehaviour {

    public int m_curIndex;
    public KRSceneCtrl m_KRSC;
    public KRManage m_KRM;
    public Text m_Desc;
    public Text m_BtText;
    public Text m_Head;
    public Text m_Integral;
    public Text m_Acet;
    public Text m_Tank;
    float money;
    int rmb;

    public Text m_TimeTxt;

    public GameObject m_Msg_Cost;
	// Use this for initialization
	void Start () {
		
	}

    public void SetIndex(int index)
    {
        m_curIndex = index;
        GetDataToSetText(index);
    }
    /// <summary>
    /// The index must be valid for m_KRDataList, and m_PointList and m_AcetList must each hold at
    /// least one value. money and rmb are kept for SetGoOut.
    /// </summary>
    public void GetDataToSetText(int index)
    {
        m_Desc.text = StateValueParse.m_KRData.m_KRDataList[index].m_desc;

        money = StateValueParse.m_KRData.m_KRDataList[index].m_money;
        rmb = StateValueParse.m_KRData.m_KRDataList[index].m_rmb;

        int sec = StateValueParse.m_KRData.m_KRDataList[index].m_createTime;
        // More than 60 seconds is shown in hours: 7200 gives "2h" and 5400 gives "1.5h". 60 or
        // less stays in seconds, as in "45s".
        if (sec > 60)
        {
            TimeSpan ts = TimeSpan.FromSeconds(sec);
            m_TimeTxt.text = ts.TotalHours + "h";
        }
        else
            m_TimeTxt.text = sec + "s";

        // Both zero shows language entry 372. A non-zero money wins over rmb, so only one cost is
        // ever displayed.
        if (money == 0 && rmb == 0)
        {
            m_BtText.text = "<color=#ffffff>" + ParXmlLanguage.LangList[372] + "</color>";
        }
        else if (money != 0)
        {
            m_BtText.text = "<color=#f2b100>" + money + "</color> ACET";
        }
        else if (rmb != 0)
        {
			m_BtText.text = "<color=#f2b100>" + rmb + "</color> " + ParXmlLanguage.LangList[142];
        }
        m_Head.text = StateValueParse.m_KRData.m_KRDataList[index].m_name;

        m_Integral.text = StateValueParse.m_KRData.m_KRDataList[index].m_PointList[0] + string.Empty;
        if (StateValueParse.m_KRData.m_KRDataList[index].m_PointList.Count > 1)
        {
            m_Integral.text += "-" + StateValueParse.m_KRData.m_KRDataList[index].m_PointList[1];
        }


        m_Acet.text = StateValueParse.m_KRData.m_KRDataList[index].m_AcetList[0] + string.Empty;

        if (StateValueParse.m_KRData.m_KRDataList[index].m_AcetList.Count > 1)
        {
            m_Acet.text += "-" + StateValueParse.m_KRData.m_KRDataList[index].m_AcetList[1];
        }

        m_Tank.text = string.Empty;
        for (int i = 0; i < StateValueParse.m_KRData.m_KRDataList[index].m_IDList.Count; i++)
        {
            m_Tank.text += StateValueParse.GetCarNameByID(StateValueParse.m_KRData.m_KRDataList[index].m_IDList[i]) + "\n";
        }
    }

    /// <summary>
    /// The cost dialog takes over the start for paid entries. In either case this panel closes
    /// itself.
    /// </summary>
    public void SetGoOut()
    {
        if (rmb != 0 || money != 0)
        {
            m_Msg_Cost.SetActive(true);
            m_Msg_Cost.GetComponent<SystemCostSet>().SetText(m_curIndex);
        }
        else {
            m_KRM.StartClear(m_curIndex);
        }
        this.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
