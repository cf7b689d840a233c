/*
 * Animates a loading bar and a marker over a fixed time, then loads the next scene. The scene
 * depends on the guide flag and on the static Gow flag set by the login handlers. If
 * UToken.GetIsUChain is true, every path goes to "UChainLogin" instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class countdown : MonoBehaviour
{
    public Image Im_Back;
    public float MaxTime;
    private float m_curTime;
    /// <summary>
    /// 判断去登陆
    /// </summary>
    public static bool Gow;
    public Image m_Tank;
    public RectTransform[] m_Trans;

    public bool m_isTrueLoad;

	// Use this for initialization
	void Start () 
    {
        m_curTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
    {
        m_curTime += Time.deltaTime;
        // Lerp clamps its ratio to 0..1. For example, with MaxTime 3, after 1.5 seconds the bar is
        // half width, and it stays full once MaxTime has passed.
        Im_Back.transform.localScale = new Vector3(Mathf.Lerp(0.0f, 1.0f, m_curTime/MaxTime), 1.0f, 1.0f);

        m_Tank.rectTransform.localPosition = Vector3.Lerp(m_Trans[0].localPosition, m_Trans[1].localPosition, m_curTime/MaxTime);

        // When m_isTrueLoad is true the scene never changes, and the bar and marker stay at their
        // end points.
        if (!m_isTrueLoad && m_curTime >= MaxTime)
        {
            m_curTime = 0.0f;


            // With the guide file present, the next scene is Main after a successful login and
            // Login otherwise; without it, the next scene is Lead.
            if (StartRead.m_bGuide == true)
            {
                if (Gow == true)
                {
                    System.GC.Collect();

                    if (UToken.GetIsUChain())
                        SceneManager.LoadScene("UChainLogin");
                    else
                        SceneManager.LoadScene("Main");
                }
                else
                {
                    System.GC.Collect();
                    if (UToken.GetIsUChain())
                        SceneManager.LoadScene("UChainLogin");
                    else
                        SceneManager.LoadScene("Login");
                }
            }
            else
            {
                System.GC.Collect();
                if (UToken.GetIsUChain())
                    SceneManager.LoadScene("UChainLogin");
                else
                    SceneManager.LoadScene("Lead");
            }
        }
	}

    public void ClickToMax()
    {
        // The next Update adds deltaTime and then passes the MaxTime check, so the scene switches
        // on that frame.
        m_curTime = MaxTime; 
    }


}
