/*
 * On Start, shows the first object in m_Obj and hides the next two, so m_Obj needs at least three
 * entries. It then gets the battle socket from the PanelManage-tagged object. It sends two
 * ACET_LOG requests that differ only in handle type, 100 and 101. StartConnet sets m_isFirst only
 * the first time.
 */
using UnityEngine;

public class GetDataStart : MonoBehaviour {

    public BattleSocket mBattleSocket;

    protected BattleACETLog m_BAL_Role;

    protected BattleACETLog m_BAL_Day;

    public GameObject[] m_Obj;

    public bool m_isFirst = false;
    // Use this for initialization
    void Start()
    {
        m_isFirst = false;
        m_Obj[0].SetActive(true);
        m_Obj[1].SetActive(false);
        m_Obj[2].SetActive(false);
        mBattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
        m_BAL_Role = new BattleACETLog();
        m_BAL_Role.m_usPacketID = 41805;
        m_BAL_Role.m_btHandleType = 100;
        mBattleSocket.SendMessage(m_BAL_Role, BattleSockeInfo.ACET_LOG);
        m_BAL_Day = new BattleACETLog();
        m_BAL_Day.m_usPacketID = 41805;
        m_BAL_Day.m_btHandleType = 101;
        mBattleSocket.SendMessage(m_BAL_Day, BattleSockeInfo.ACET_LOG);
    }

    public void StartConnet()
    {
        if (!m_isFirst)
        {
            m_isFirst = true;
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
