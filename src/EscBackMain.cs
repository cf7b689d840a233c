/*
 * Returns to the main panel through the PanelManage found by tag in Start. It fires from a button,
 * or from Escape while SliderControl reports the Main layer. m_bDirct makes Escape call GameToMain
 * instead of BackMain.
 */
using UnityEngine;

public class EscBackMain : MonoBehaviour {

    public PanelManage m_PM;

    public bool m_bDirct;

	// Use this for initialization
	void Start () {
        m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
    }
	
	public void BackMain()
    {
        m_PM.BackMain();
    }

    // Update is called once per frame
    void Update () {
        if (SliderControl.m_UIPL == UIPanelLayer.Main)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (m_bDirct)
                {
                    m_PM.GameToMain();
                }
                else
                {
                    m_PM.BackMain();
                }

            }
        }
	}
}
