/*
 * Goes back to the previous panel on Escape (only on the Main layer) or on OnClick. It first
 * clears the three static PasswordPan strings, so typed entries do not carry over. m_PM must be
 * assigned before use.
 */
using UnityEngine;

public class EscBackPre : MonoBehaviour {

    public PanelManage m_PM;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (SliderControl.m_UIPL == UIPanelLayer.Main)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                PasswordPan.m_strPass1 = null;
                PasswordPan.m_strPass2 = null;
                PasswordPan.m_strPassOld = null;
                m_PM.backPrePanel();
            }
        }

      
    }

    public void OnClick()
    {
        PasswordPan.m_strPass1 = null;
        PasswordPan.m_strPass2 = null;
        PasswordPan.m_strPassOld = null;
        m_PM.backPrePanel();
    }
}
