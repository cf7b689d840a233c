/*
 * Shows the friend count out of five on a button label, redrawing only when PeopleData's count
 * differs from the cached byte. Start draws 0 first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFriendNum : MonoBehaviour {

    public Text m_BtText;

    protected byte m_curNum;
    // Use this for initialization
    void Start()
    {
        m_curNum = 0;
        m_BtText.text = ParXmlLanguage.LangList[47] + m_curNum.ToString() + "/5";
    }

    // Update is called once per frame
    void Update () {
		if(m_curNum != PeopleData.GetInstance().m_FriendNum)
        {
            m_curNum = PeopleData.GetInstance().m_FriendNum;
            m_BtText.text = ParXmlLanguage.LangList[47] + m_curNum.ToString() + "/5";
        }
	}
}
