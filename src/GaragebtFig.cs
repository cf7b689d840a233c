/*
 * Keeps the garage index that DataGet passes through SetIndex and asks TankManage to open that
 * garage when OpenGarage is called.
 */
using UnityEngine;

public class GaragebtFig : MonoBehaviour {
    public TankManage m_TM;

    public int m_GarageIndex;

    // Use this for initialization
    private void Start() { }

    public void SetIndex(int garageIndex) {
        m_GarageIndex = garageIndex;
    }

    public void OpenGarage() {
        m_TM.SendOpenGarage(m_GarageIndex);
    }

    private void Update() { }
}
