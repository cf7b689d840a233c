using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the mail marker from PeopleData's mail flag.
/// </summary>
public class EmailMessage : MonoBehaviour
{
    public Image m_ImBt;
    protected float m_GetTime;
    // Use this for initialization
    void Start()
    {
        m_ImBt = GetComponent<Image>();
        m_GetTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        m_GetTime += Time.deltaTime;
        // The timer is never reset, so after the first second the flag is read every frame.
        if (m_GetTime >= 1.0f)
        {
            m_ImBt.enabled = PeopleData.GetInstance().GetEmailActive();
        }
    }
}
