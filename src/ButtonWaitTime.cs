/*
 * Puts a button on cooldown after a click. ClickToFlase raises the flag, and Update then keeps the
 * button disabled and showing m_Spr[0] until more than m_WaitTime seconds pass. After that it
 * re-enables the button with m_Spr[1], so m_Spr needs at least two sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonWaitTime : MonoBehaviour
{
    public Sprite[] m_Spr;
    public float m_WaitTime;
    float m_curTime;

    Button m_Bt;
    /// <summary>
    /// This flag is static, so a single click raises it for every instance, though each instance
    /// counts its own m_curTime.
    /// </summary>
    public static bool m_bFlag;
	void Start ()
    {
        m_curTime = 0;
        m_bFlag = false;
        m_Bt = GetComponent<Button>();
    }

    public void ClickToFlase()
    {
        m_bFlag = true;
    }
	// Update is called once per frame
	void Update ()
    {
        if (m_bFlag)
        {
            m_curTime += Time.deltaTime;
            if (m_curTime > m_WaitTime)
            {
                m_bFlag = false;
                m_Bt.enabled = true;
                m_Bt.image.overrideSprite = m_Spr[1];
                m_curTime = 0;
            }
            else
            {
                m_Bt.enabled = false;
                m_Bt.image.overrideSprite = m_Spr[0];
            }
        }
        else
        {
            m_Bt.enabled = true;
            m_Bt.image.overrideSprite = m_Spr[1];
            m_curTime = 0;
        }
    }
}
