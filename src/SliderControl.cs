using UnityEngine;

/// <summary>
/// The top slider/drawer of the Main scene (the object tagged "Top"). m_UIPL is the UI layer the
/// Escape handlers read: Main (0) lets them act, Two is set while a popup owns the Escape key.
/// </summary>
public class SliderControl : MonoBehaviour
{
    /// <summary>
    /// The current UI layer; static, shared by every panel.
    /// </summary>
    public static UIPanelLayer m_UIPL = UIPanelLayer.Main;

    /// <summary>
    /// Where the slider sits when the scene loads.
    /// </summary>
    protected Vector3 m_StartPos;

    void Awake()
    {
        m_StartPos = transform.localPosition;
    }

    /// <summary>
    /// Puts the slider back at its start position, as when the main screen first opened.
    /// </summary>
    public void ResetPosition()
    {
        transform.localPosition = m_StartPos;
    }
}
