/*
 * Each frame shows the state of garage m_SprInt from TankManage on this image and two overlays.
 * UNLOCKED hides both overlays and uses base sprite 0. IDLE shows only the text overlay with name
 * 0, and BUILDING shows both overlays with text name 1. Any other state shows both with text name
 * 2, and every state but UNLOCKED uses base sprite 1.
 */
using static AssetLoad;
using UnityEngine;
using UnityEngine.UI;

public class GarageStateImage : MonoBehaviour {
    public TankManage m_TM;
    public int m_SprInt;
    public Image m_GarageStateSpr;
    public Image m_GarageStateText;
    public string[] m_TextStateSpr;

    public Sprite[] m_GarageState;
    private Image m_curImage;

    // Use this for initialization
    private void Start() {
        m_curImage = GetComponent<Image>();
    }

    private void Update() {
        if (m_TM.m_Garages[m_SprInt].m_curState == GarageState.UNLOCKED) {
            m_GarageStateText.gameObject.SetActive(false);
            m_GarageStateSpr.gameObject.SetActive(false);
            // An empty m_GarageState leaves the base image unchanged; otherwise it needs two
            // sprites, while m_TextStateSpr needs three names.
            if (m_GarageState.Length != 0) m_curImage.overrideSprite = m_GarageState[0];
        }
        else if (m_TM.m_Garages[m_SprInt].m_curState == GarageState.IDLE) {
            m_GarageStateSpr.gameObject.SetActive(false);
            m_GarageStateText.gameObject.SetActive(true);
            // Text sprites are loaded from the asset bundle again on every frame.
            m_GarageStateText.overrideSprite = ABFile.LoadAsset<Sprite>(m_TextStateSpr[0]);
            if (m_GarageState.Length != 0) m_curImage.overrideSprite = m_GarageState[1];
        }
        else if (m_TM.m_Garages[m_SprInt].m_curState == GarageState.BUILDING) {
            m_GarageStateSpr.gameObject.SetActive(true);
            m_GarageStateText.gameObject.SetActive(true);
            m_GarageStateText.overrideSprite = ABFile.LoadAsset<Sprite>(m_TextStateSpr[1]);
            if (m_GarageState.Length != 0) m_curImage.overrideSprite = m_GarageState[1];
        }
        else {
            m_GarageStateSpr.gameObject.SetActive(true);
            m_GarageStateText.gameObject.SetActive(true);
            m_GarageStateText.overrideSprite = ABFile.LoadAsset<Sprite>(m_TextStateSpr[2]);
            if (m_GarageState.Length != 0) m_curImage.overrideSprite = m_GarageState[1];
        }
    }
}
