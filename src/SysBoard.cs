/*
 * Shows a text panel and hides it about six seconds later. OpenSys fills and shows the panel.
 * Update counts time while it is open and then calls DisTxt to clear and hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysBoard : MonoBehaviour {

    public GameObject m_Panel;
    public Text m_Txt;
    protected bool m_bOpen;
    float m_curTime;

	// Use this for initialization
	void Start () {
        m_bOpen = false;
    }

    protected void DisTxt()
    {
        m_curTime = 0;
        m_Txt.text = string.Empty;
        m_Panel.SetActive(false);
    }
    /// <summary>
    /// Calling this while the panel is already open replaces the text without resetting the timer,
    /// so the new text only gets the time that is left.
    /// </summary>
    public void OpenSys(string str)
    {
        m_Panel.SetActive(true);
        m_Txt.text = str;
        m_bOpen = true;
    }
	// Update is called once per frame
	void Update () {
		if(m_bOpen)
        {
            m_curTime += Time.deltaTime;
            // Checked every frame, so the panel closes on the first frame after six seconds have
            // passed.
            if(m_curTime > 6)
            {
                m_curTime = 0;
                m_bOpen = false;
                DisTxt();
            }
            
        }
	}
}
