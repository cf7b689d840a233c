/*
 * Each time it is enabled, sets a confirmation label to the selected auction item's name between
 * two language strings. References are resolved in OnEnable as well as Start because OnEnable runs
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetYesText : MonoBehaviour
{
    public Text m_Text;
    protected AuctionManage m_AM;
    // Use this for initialization
    void Start ()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_Text==null)
        {
            m_Text = GetComponent<Text>();
        }
    }

    void OnEnable()
    {
        if (m_Text == null)
        {
            m_Text = GetComponent<Text>();
        }
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        m_Text.text = ParXmlLanguage.LangList[427] + m_AM.m_curSelectAGU.name+ ParXmlLanguage.LangList[428];
    }
    // Update is called once per frame
    void Update ()
    {
		
	}
}
