using UnityEngine;

/// <summary>
/// Right/wrong mark beside the SMS code input: PhoneCode sets isTrue when the typed code is
/// compared, and the matching mark is shown.
/// </summary>
public class Panduan : MonoBehaviour
{
    public bool isTrue;
    public GameObject m_Right;
    public GameObject m_Wrong;

    void Update()
    {
        if (m_Right != null && m_Right.activeSelf != isTrue)
        {
            m_Right.SetActive(isTrue);
        }
        if (m_Wrong != null && m_Wrong.activeSelf == isTrue)
        {
            m_Wrong.SetActive(!isTrue);
        }
    }
}
