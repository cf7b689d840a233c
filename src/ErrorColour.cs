/*
 * Validation icon for one field of the set-trade-password form; the ColorType chosen in the
 * inspector decides which shared TransPassjudge value it checks. After EndWrite it shows itself
 * and re-checks every frame in Update, swapping the sprite and publishing the result in a static
 * flag that ErrorColorConfirm reads on submit. Disabling any instance clears all three flags and
 * hides that icon, and raising the static ResetImageScale hides every instance for up to two
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class ErrorColour : MonoBehaviour {

    [System.Serializable]
    public enum ColorType
    {
        Null,
        PASS,
        CONFIRMPASS,
        PHONECODE
    }
    public ColorType m_ColorType;//拖组件枚举
    private Image m_Image_ConfirmPass;//图片获取

    private Sprite Ima_Right;
    private Sprite Ima_Wrong;

    /// <summary>
    /// Per-instance flags set by EndWrite; once one is true its field is re-validated every frame
    /// until the object is disabled or a reset runs.
    /// </summary>
    private bool PassUP;
    private bool ConfirmPassUP;
    private bool PhoneCodeUP;

    /// <summary>
    /// Shared by all instances. Each flag is written by the instance whose ColorType matches, and
    /// any instance's OnDisable clears all three.
    /// </summary>
    public static bool b_Pass;
    public static bool b_Confirm;
    public static bool b_PhoneCode;

    /// <summary>
    /// The * also matches an empty string, which is why Update checks the length as well.
    /// </summary>
    private static Regex reg = new Regex("^[0-9]*$");//正则表达式，用于判断输入密码是否全部为数字

    public static bool ResetImageScale;

    /// <summary>
    /// Counts the frames since this instance saw ResetImageScale true.
    /// </summary>
    private int Index;
    //用于结束输入时赋值判断条件
    public void EndWrite()
    {
        if (m_ColorType == ColorType.PASS)
        {
            PassUP = true;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        if (m_ColorType == ColorType.CONFIRMPASS)
        {
            ConfirmPassUP = true;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
        if (m_ColorType == ColorType.PHONECODE)
        {
            PhoneCodeUP = true;
            this.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    //清空重置
    void OnDisableReset()
    {
        b_Confirm = false;
        b_Pass = false;
        b_PhoneCode = false;
        this.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Scale 0 hides the icon until EndWrite; the Image is fetched in OnEnable, which runs before
    /// Start.
    /// </summary>
    void Start()
    {
        Ima_Right = Resources.Load("true", typeof(Sprite)) as Sprite;
        Ima_Wrong = Resources.Load("false", typeof(Sprite)) as Sprite;
        this.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Each enabling starts with no field armed and clears ResetImageScale for every instance.
    /// </summary>
    void OnEnable()
    {
        ResetImageScale = false;
        PassUP = false;
        ConfirmPassUP = false;
        PhoneCodeUP = false;

        m_Image_ConfirmPass = this.gameObject.GetComponent<Image>();
    }

    void OnDisable()
    {
        PassUP = false;
        ConfirmPassUP = false;
        PhoneCodeUP = false;

        OnDisableReset();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PassUP)
        {
            // Requires exactly six characters, all digits, and null is tested first so Length is
            // never read on null. Example: "12a456" has length 6 but fails the regex, while
            // "123456" passes.
            if (TransPassjudge.TransPass==null||TransPassjudge.TransPass.Length!=6|| !reg.IsMatch(TransPassjudge.TransPass)||TransPassjudge.TransPass== string.Empty)
            {
                m_Image_ConfirmPass.sprite = Ima_Wrong;
                b_Pass = false;
            }
            else
            {
                m_Image_ConfirmPass.sprite = Ima_Right;
                b_Pass = true;
            }
        }

        if (ConfirmPassUP)
        {
            if (TransPassjudge.Confirm_TransPass == null||TransPassjudge.Confirm_TransPass.Length!=6|| !reg.IsMatch(TransPassjudge.Confirm_TransPass) || TransPassjudge.Confirm_TransPass == string.Empty)
            {
                m_Image_ConfirmPass.sprite = Ima_Wrong;
                b_Confirm = false;
            }
            else if (TransPassjudge.TransPass != TransPassjudge.Confirm_TransPass)
            {
                m_Image_ConfirmPass.sprite = Ima_Wrong;
                b_Confirm = false;
            }
            else
            {
                m_Image_ConfirmPass.sprite = Ima_Right;
                b_Confirm = true;
            }
        }

        if (PhoneCodeUP)
        {
            // Passes only when a non-empty code equals PhoneCode.m_Code.
            if (TransPassjudge.TransPhoneCode!=null&& TransPassjudge.TransPhoneCode !=string.Empty && PhoneCode.m_Code == TransPassjudge.TransPhoneCode)
            {
                m_Image_ConfirmPass.sprite = Ima_Right;
                b_PhoneCode = true;
            }
            else
            {
                m_Image_ConfirmPass.sprite = Ima_Wrong;
                b_PhoneCode = false;
            }
        }

        // On the first frame it sees ResetImageScale, an instance disarms all checks, and every
        // such frame hides the icon; after its second frame it lowers the flag. Because the flag
        // is shared, the first instance to count to two clears it for all, so others may see only
        // one frame, though they have already disarmed.
        if (ResetImageScale)
        {
            if (Index==0)
            {
                PassUP = false;
                ConfirmPassUP = false;
                PhoneCodeUP = false;
            }
            Index++;
            this.transform.localScale = new Vector3(0, 0, 0);
            if (Index>=2)
            {
                ResetImageScale = false;
                Index = 0;
            }
        }
        else
        {
            Index = 0;
        }
    }
}
