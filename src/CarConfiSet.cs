/*
 * Holds the garage and vehicle chosen in the detail panel, sends TankManage the request to open
 * that vehicle, then hides m_Par. ClickToLink holds back garage 0's vehicles 2 and 3 and shows
 * m_System_Open with localized text, price and name instead. OpenVehicle sends the request without
 * that check.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarConfiSet : MonoBehaviour {
    public TankManage TM;

    public GameObject m_Par;
    public GameObject m_System_Open;
    public Text m_Txt;
    public byte index;
    public int garage;

    // Use this for initialization
    private void Start() { }

    public void SetIndex(int gar, int ind) {
        // The byte cast keeps only the low eight bits, so 258 becomes 2.
        index = (byte) ind;
        garage = gar;
    }

    /// <summary>
    /// 跳转
    /// </summary>
    public void ClickToLink() {
        if (garage == 0 && (index == 2 || index == 3)) {
            m_System_Open.SetActive(true);
            m_Txt.text = ParXmlLanguage.LangList[101] + StateValueParse.GetCarRMB(garage, index) +
                         ParXmlLanguage.LangList[102] + StateValueParse.GetCarToName(garage, index);
        }
        else {
            TM.SendOpenVehicle(garage, index);
            m_Par.SetActive(false);
        }
    }

    public void OpenVehicle() {
        TM.SendOpenVehicle(garage, index);
        m_Par.SetActive(false);
    }

    private void Update() { }
}
