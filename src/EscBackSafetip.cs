using UnityEngine;

public class EscBackSafetip : MonoBehaviour {

    public PanelManage Pan;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (SliderControl.m_UIPL == UIPanelLayer.Main)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape always opens panel index 0, not the previous panel.
                Pan.GoPanelByInt(0);
            }
        }

	}
}
