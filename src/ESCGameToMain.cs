/*
 * Calls PanelManage.GameToMain when Escape is pressed while SliderControl reports the Main panel
 * layer.
 */
using UnityEngine;

public class ESCGameToMain : MonoBehaviour {
    public PanelManage m_PM;

    private void Start() { }

    // Update is called once per frame
    private void Update() {
        if (SliderControl.m_UIPL == UIPanelLayer.Main && Input.GetKeyDown(KeyCode.Escape)) {
            m_PM.GameToMain();
        }
    }
}
