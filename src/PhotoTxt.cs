/*
 * Shows one vehicle's reward popup. Start fills m_spr with each vehicle's reward icon name for
 * garage m_garage. SetGame loads the icon at an index, writes the reward text and stores garage
 * and index, which SendClose passes to m_TM.SendGetReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotoTxt : MonoBehaviour
{
    public string[] m_spr = null;
    public Image m_Im;
    public Text m_Txt;
    public TankManage m_TM;
    public int m_index;
    public int m_garage;

    // Use this for initialization
    void Start()
    {
        int count = StateValueParse.GetGarageDataClass(m_garage).m_ListVehicleData.Count;
        for (int i = 0; i < count; i++)
        {
            m_spr[i] = StateValueParse.GetGarageDataClass(m_garage).m_ListVehicleData[i].m_RewardIcon;
        }
    }

    public void SetGame(int garage,int index)
    {
        m_Im.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_spr[index]);
        string reward = StateValueParse.GetCarToReward(garage, index);
        // Reward points come from the vehicle's first reward group, colored with a rich-text tag
        // between two localized strings.
        m_Txt.text = ParXmlLanguage.LangList[104] + " <color=#FFC900FF>" + reward + "</color> " + ParXmlLanguage.LangList[105];
        m_index = index;
        m_garage = garage;
    }

    public void SendClose()
    {
        m_TM.SendGetReward(m_garage,m_index);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
