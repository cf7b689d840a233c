/*
 * While this object is enabled, the PanelManage-tagged manager stays in WAIT_ANIM state; disabling
 * it restores STATIC.
 */
using UnityEngine;

public class IDChangeBTN : MonoBehaviour {


    void OnEnable()
    {
        GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().m_PMS = PMState.WAIT_ANIM;
    }

    void OnDisable()
    {
        GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().m_PMS = PMState.STATIC;
    }
}
