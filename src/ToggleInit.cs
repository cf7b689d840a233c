/*
 * Forces the toggle on this object to m_InitState every time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleInit : MonoBehaviour
{
    public bool m_InitState;
    Toggle m_Tog;
    void OnEnable()
    {
        if (m_Tog==null)
        {
            m_Tog = GetComponent<Toggle>();
        }
        m_Tog.isOn = m_InitState;
    }
}
