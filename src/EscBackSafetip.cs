using UnityEngine;

public class EscBackSafetip : MonoBehaviour {

    public PanelManage Pan;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if ((int)SliderControl.m_UIPL == 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Pan.GoPanelByInt(0);
            }
        }

	}
}
