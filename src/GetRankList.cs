/*
 * Uses the same polling scheme as the coin list, for the main ranking. A request goes out every
 * m_MaxTime seconds, the first at once because the timer starts full. The list is rebuilt when the
 * socket reports RANK.
 */
using UnityEngine;

public class GetRankList : MonoBehaviour {

    public shaco.ListView m_List;

    public PlayerRank m_MyRank;

    public float m_MaxTime;

    protected RankSocket m_RS;

    protected RankSendPacket m_RSP;

    protected float m_curTime;

    // Use this for initialization
    void Start () {
        m_RS = RankSocket.Ins;
        m_RSP = new RankSendPacket();
        m_RSP.m_dwRoleID = PeopleData.GetInstance().m_Attribute.m_dwRoleID;
        m_curTime = m_MaxTime;
	}

    private void OnEnable()
    {
        m_curTime = m_MaxTime;
    }

    public void GetDataUpdate()
    {
        m_RS.StartConnect();
        // A fresh packet is built per request and only its role ID is set, so the rank type is
        // whatever a new RankSendPacket holds.
        m_RSP = new RankSendPacket();
        m_RSP.m_dwRoleID = PeopleData.GetInstance().m_Attribute.m_dwRoleID;
        m_RS.SendMessage(m_RSP);
    }

    public void UpdateData()
    {
        m_MyRank.UpdateData();
        m_List.clearItem(true);
        for (int i = 0; i < m_RS.m_RR.m_listRank.Count; i++)
        {
            m_List.oneInsertItem();
        }
    }
	
	// Update is called once per frame
	void Update () {
		if(RankSocket.Ins.m_Rank == RankInfo.RANK)
        {
            UpdateData();
            RankSocket.Ins.m_Rank = RankInfo.NULL;
        }
        m_curTime += Time.deltaTime;
        if(m_curTime >= m_MaxTime)
        {
            GetDataUpdate();
            m_curTime = 0f;
        }

    }
}
