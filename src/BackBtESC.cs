using UnityEngine;

/// <summary>
/// Escape goes back to panel m_cur, but only while the generic UI tier is active.
/// </summary>
public class BackBtESC : MonoBehaviour
{
    public PanelMaange m_PM;
    public int m_cur;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SliderControl.m_UIPL == UIPanelLayer.Main && Input.GetKeyDown(KeyCode.Escape))
        {
            m_PM.SetPanel(m_cur);
        }
    }
}
