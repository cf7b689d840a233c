/*
 * Debounces a button: First_Click disables the Button component, and Update re-enables it once 1.5
 * seconds of frame time have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalletClick : MonoBehaviour {

    [SerializeField]
    private float m_ClickTime;
    [SerializeField]
    private bool Click;

    /// <summary>
    /// Blocks repeat calls to First_Click while the countdown runs.
    /// </summary>
    private bool IsClick;

    private Button ClickBtn;

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Each enabling resets the timer and re-enables the button, so disabling during a countdown
    /// ends the lockout.
    /// </summary>
    void OnEnable()
    {
        m_ClickTime = 1.5f;
        Click = false;
        IsClick = false;
        ClickBtn = this.gameObject.GetComponent<Button>();
        ClickBtn.enabled = true;
    }
    // Update is called once per frame
    void Update ()
    {
        if (Click)
        {
            // Time.deltaTime is scaled time, so the lockout lasts longer when timeScale is below 1
            // and never ends while it is 0.
            m_ClickTime -= Time.deltaTime;
            if (m_ClickTime<=0)
            {
                ClickBtn.enabled = true;
                Click = false;
                m_ClickTime = 1.5f;
                IsClick = false;
            }
        }
	}

    public void First_Click()
    {
        if (!IsClick)
        {
            Click = true;
            ClickBtn.enabled = false;
            IsClick = true;
        }
    }
}
