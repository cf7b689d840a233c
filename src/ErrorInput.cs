/*
 * Validation icon for one field of the change-trade-password form. Write stores the typed text in
 * a static string shared by all instances, and EndWrite arms the matching field and shows the
 * icon. Update then re-checks that field every frame, setting the sprite and a static result flag
 * that ErrorColorConfirm.OnClick_Change reads. Because the strings are shared, the new and confirm
 * checks compare against text held by other instances, and disabling any instance clears all the
 * strings and flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorInput : MonoBehaviour
{

    [System.Serializable]
    public enum InputType
    {
        Null,
        OLDPASS,
        PASS,
        CONFIRMPASS

    }
    public InputType m_InputType;//拖组件枚举

    private Image m_Image;//图片获取

    private Sprite Ima_Right;
    private Sprite Ima_Wrong;

    /// <summary>
    /// Per-instance arming flags; EndWrite sets only the one that matches m_InputType.
    /// </summary>
    private bool b_OldPass;
    private bool b_Pass;
    private bool b_ConfirmPass;

    /// <summary>
    /// Shared across instances so that each field's check can compare against the others.
    /// </summary>
    private static string str_OldPass;
    private static string str_Pass;
    private static string str_ConfirmPass;

    public static bool OldPass;
    public static bool Pass;
    public static bool ConfirmPass;

    // Use this for initialization
    void Start()
    {
        Ima_Right = Resources.Load("true", typeof(Sprite)) as Sprite;
        Ima_Wrong = Resources.Load("false", typeof(Sprite)) as Sprite;
        this.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Only the string that matches this instance's type is replaced; a Null type stores nothing.
    /// </summary>
    public void Write(string str)
    {
        if (m_InputType==InputType.OLDPASS)
        {
            str_OldPass = str;
        }
        if (m_InputType == InputType.PASS)
        {
            str_Pass = str;
        }
        if (m_InputType == InputType.CONFIRMPASS)
        {
            str_ConfirmPass = str;
        }
    }

    public void EndWrite()
    {
        if (m_InputType == InputType.OLDPASS)
        {
            b_OldPass = true;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        if (m_InputType == InputType.PASS)
        {
            b_Pass = true;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        if (m_InputType == InputType.CONFIRMPASS)
        {
            b_ConfirmPass = true;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //清空重置
    void OnDisableReset()
    {
        // Also clears the shared strings, so disabling one instance wipes the values that the
        // other instances compare against.
        OldPass = false;
        Pass = false;
        ConfirmPass = false;
        str_OldPass = null;
        str_Pass = null;
        str_ConfirmPass = null;
        this.transform.localScale = new Vector3(0, 0, 0);
    }

    void OnEnable ()
    {
        b_OldPass = false;
        b_Pass = false;
        b_ConfirmPass = false;
        // Fetched here, not in Start, because OnEnable runs first and Update needs the Image as
        // soon as EndWrite arms a field.
        m_Image = this.gameObject.GetComponent<Image>();
    }

    void OnDisable()
    {
        b_OldPass = false;
        b_Pass = false;
        b_ConfirmPass = false;

        OnDisableReset();
    }

    // Update is called once per frame
    void Update ()
    {
		if (b_OldPass)
        {
            // The length must lie between PasswordBitPan.MIN_BIT and MAX_BIT inclusive; null is
            // tested first so Length is never read on null.
            if (str_OldPass == null || str_OldPass == string.Empty || str_OldPass.Length>PasswordBitPan.MAX_BIT|| str_OldPass.Length<PasswordBitPan.MIN_BIT)
            {
                m_Image.sprite = Ima_Wrong;
                OldPass = false;
            }
            else
            {
                m_Image.sprite = Ima_Right;
                OldPass = true;
            }
        }

        if (b_Pass)
        {
            if (str_Pass == null ||str_Pass == string.Empty|| str_Pass.Length > PasswordBitPan.MAX_BIT || str_Pass.Length < PasswordBitPan.MIN_BIT)
            {
                m_Image.sprite = Ima_Wrong;
                Pass = false;
            }
            else if (str_Pass == str_OldPass)
            {
                m_Image.sprite = Ima_Wrong;
                Pass = false;
            }
            else
            {
                m_Image.sprite = Ima_Right;
                Pass = true;
            }
        }

        if (b_ConfirmPass)
        {
            if (str_ConfirmPass == null|| str_ConfirmPass == string.Empty|| str_ConfirmPass.Length > PasswordBitPan.MAX_BIT || str_ConfirmPass.Length < PasswordBitPan.MIN_BIT)
            {
                m_Image.sprite = Ima_Wrong;
                ConfirmPass = false;
            }
            else if (str_OldPass == str_ConfirmPass)
            {
                m_Image.sprite = Ima_Wrong;
                ConfirmPass = false;
            }
            else if (str_ConfirmPass!= str_Pass)
            {
                m_Image.sprite = Ima_Wrong;
                ConfirmPass = false;
            }
            else
            {
                m_Image.sprite = Ima_Right;
                ConfirmPass = true;
            }
        }
    }
}
