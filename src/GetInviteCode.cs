/*
 * Mirrors PeopleData's invite code and friend count into three labels, each redrawn only when its
 * value changes. The points label is the friend count times 100, so 3 friends give +300 after
 * language entry 160.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetInviteCode : MonoBehaviour {

    public Text m_txt;

    protected string m_Code;

    protected int m_FriendNum;

    public Text m_tx1;

    public Text m_tx2;

    // Use this for initialization
    void Start () {
        m_Code = string.Empty;
        m_FriendNum = 0;
    }
	
	// Update is called once per frame
	void Update () {
		if(m_Code != PeopleData.GetInstance().m_InviteCode)
        {
            m_Code = PeopleData.GetInstance().m_InviteCode;
            m_txt.text = m_Code;
        }

        if(m_FriendNum != PeopleData.GetInstance().m_FriendNum)
        {
            m_FriendNum = PeopleData.GetInstance().m_FriendNum;
            m_tx1.text = ParXmlLanguage.LangList[288] + m_FriendNum + "/5";
            m_tx2.text = ParXmlLanguage.LangList[160]+"+" + m_FriendNum * 100;
        }
	}
}
