/*
 * On a submit click, marks the result icon of each field whose shared validity flag is false.
 * OnClick reads ErrorColour's static flags for setting a password, and OnClick_Change reads
 * ErrorInput's flags for changing one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorColorConfirm : MonoBehaviour {

    /// <summary>
    /// OnClick uses indices 0 to 2 and lets index 2 be null, while OnClick_Change needs all three
    /// to be set.
    /// </summary>
    public Image[] m_Image;//可以获取多个ErrorColour组建的图片

    private Sprite Ima_Right;
    private Sprite Ima_Wrong;

	// Use this for initialization
	void Start ()
    {
        Ima_Right = Resources.Load("true", typeof(Sprite)) as Sprite;
        Ima_Wrong = Resources.Load("false", typeof(Sprite)) as Sprite;
    }
	
    //设置交易密码验证
    public void OnClick()
    {
        if (!ErrorColour.b_Pass)
        {
            // Scale 1 makes the icon visible, because ErrorColour and ErrorInput keep it at scale
            // 0 until input ends.
            m_Image[0].transform.localScale = new Vector3(1, 1, 1);
            m_Image[0].sprite = Ima_Wrong;         
        }
        if (!ErrorColour.b_Confirm)
        {
            m_Image[1].transform.localScale = new Vector3(1, 1, 1);
            m_Image[1].sprite = Ima_Wrong;
        }
        // Unlike the two icons above, this one is not rescaled here, only given the wrong sprite.
        if (!ErrorColour.b_PhoneCode && m_Image[2]!=null)
        {
            m_Image[2].sprite = Ima_Wrong;
        }
    }

    //修改交易密码验证
    public void OnClick_Change()
    {
        if (!ErrorInput.OldPass)
        {
            m_Image[0].transform.localScale = new Vector3(1, 1, 1);
            m_Image[0].sprite = Ima_Wrong;
        }
        if (!ErrorInput.Pass)
        {
            m_Image[1].transform.localScale = new Vector3(1, 1, 1);
            m_Image[1].sprite = Ima_Wrong;
        }
        if (!ErrorInput.ConfirmPass)
        {
            m_Image[2].transform.localScale = new Vector3(1, 1, 1);
            m_Image[2].sprite = Ima_Wrong;
        }
    }
}
