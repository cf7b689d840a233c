/*
 * Fills the shared detail panel for a vehicle, a garage or an item, chosen by m_Type. SetUIData
 * stores the indices and calls UpdateData, which reads its texts from StateValueParse and
 * ParXmlLanguage. For vehicles and garages it passes the same indices to CarConfiSet or
 * GaragebtFig, so their buttons act on what is shown. m_Type has to be set before SetUIData.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataGet : MonoBehaviour {
    public Text m_Text;
    public Text m_timeTxt;
    public Text m_jifenTxt;
    public Text m_RMBText;
    public Text m_TankText;

    // 不同的类型
    public ParseDataType m_Type;

    public int index;
    public int garage;
    public CarConfiSet m_Confi;
    public GaragebtFig m_Gara;

    // Use this for initialization
    private void Start() { }

    public void SetUIData(int gar, int ind) {
        index = ind;
        garage = gar;
        UpdateData();
    }

    public void UpdateData() {
        switch (m_Type) {
            case ParseDataType.CAR:
                m_Text.text = StateValueParse.GetCarToDesc(garage, index);
                // The reward at position 1 is named only when more than one reward entry exists.
                if (StateValueParse.GetTG_RewardCount(garage, index) > 1) {
                    m_TankText.gameObject.SetActive(true);
                    m_TankText.text = StateValueParse
                        .GetAssetData(StateValueParse.GetTG_RewardData(garage, index, 1).m_RewardPoint).m_Name;
                }
                else {
                    m_TankText.gameObject.SetActive(false);
                }

                m_jifenTxt.text = StateValueParse.GetCarToReward(garage, index);
                var rmb = StateValueParse.GetCarRMB(garage, index);
                if (rmb == 0)
                    m_RMBText.text = "<color=#ffffff>" + ParXmlLanguage.LangList[282] + "</color>";
                else
                    m_RMBText.text = "<color=#f2b100>" + rmb + ParXmlLanguage.LangList[142] + "</color>";

                // Creation time is read as seconds, and TotalHours is fractional, so 5400 shows as
                // 1.5 h.
                var ts = System.TimeSpan.FromSeconds(StateValueParse.GetCarToCreateTime(garage, index));
                m_timeTxt.text = ts.TotalHours + " h";
                m_Confi.SetIndex(garage, index);
                break;
            case ParseDataType.GARAGE:
                m_Text.text = StateValueParse.GetGarageDesc(garage);
                m_Gara.SetIndex(garage);
                break;
            case ParseDataType.ITEM:
                // TryParse sets desind to 0 when desc is not an integer, so LangList[0] is shown
                // in that case.
                int desind;
                int.TryParse(StateValueParse.IVList.ItemList[index].desc, out desind);
                m_Text.text = ParXmlLanguage.LangList[desind];
                break;
        }
    }
}
