/*
 * Shows one vehicle choice for a garage and opens its detail panel. PickOn sets the shared DataGet
 * panel to a CAR view for m_garageIndex and m_curIndex, then shows it together with m_obj. Update
 * polls TankManage each frame; while the garage is busy it disables the button and hides m_obj.
 */
using static AssetLoad;
using UnityEngine;
using UnityEngine.UI;

public class ButtonUnClick : MonoBehaviour {
    public int m_garageIndex;
    public int m_curIndex;
    public DataGet m_Panl;
    public string[] ImageLoad;
    protected TankManage m_TM;
    protected Button M_BT;
    protected Image m_Im;
    public GameObject m_obj;

    private void Start() {
        m_TM = GameObject.FindGameObjectWithTag("TankManage").GetComponent<TankManage>();
        M_BT = GetComponent<Button>();
        m_Im = GetComponent<Image>();
    }

    public void PickOn() {
        m_Panl.m_Type = ParseDataType.CAR;
        m_Panl.m_Confi.index = (byte) m_curIndex;
        m_Panl.SetUIData(m_garageIndex, m_curIndex);
        m_Panl.gameObject.SetActive(true);
        m_obj.SetActive(true);
        Debug.Log("T Pick");
    }

    public void PickOut() {
        m_obj.SetActive(false);
    }

    private void Update() {
        // A non-empty ImageLoad needs three asset names: 0 when the garage is free, 1 when this
        // vehicle is the one in the busy garage, and 2 when another vehicle is; the sprite is
        // reloaded every frame.
        if (ImageLoad.Length > 0) {
            if (m_TM.m_curGarageState[m_garageIndex]) {
                //按键无法点击
                M_BT.enabled = false;
                if (m_TM.m_curVehicleGarage[m_garageIndex] == m_curIndex) {
                    m_Im.overrideSprite = ABFile.LoadAsset<Sprite>(ImageLoad[1]);
                    m_Im.SetNativeSize();
                }
                else {
                    m_Im.overrideSprite = ABFile.LoadAsset<Sprite>(ImageLoad[2]);
                    m_Im.SetNativeSize();
                }

                m_obj.SetActive(false);
            }
            else {
                m_Im.overrideSprite = ABFile.LoadAsset<Sprite>(ImageLoad[0]);
                m_Im.SetNativeSize();
                M_BT.enabled = true;
            }
        }
    }
}
