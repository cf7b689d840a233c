using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 按键 - 预防误操作
/// </summary>
public class ButtonClick : MonoBehaviour
{

    /// <summary>
    /// Shared by every instance, so setting it false disables all these buttons until something
    /// sets it true again.
    /// </summary>
    public static bool m_Click;
    Button m_Btn;
    // Use this for initialization
    void OnEnable()
    {
        // Enabling any one of these objects sets the shared flag back to true for all of them.
        m_Click = true;
        m_Btn = this.gameObject.GetComponent<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Click)
        {
            m_Btn.enabled = true;
        }
        else
        {
            m_Btn.enabled = false;
        }
        
    }

    private void OnDisable()
    {
        
    }
}
