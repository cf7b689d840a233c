/*
 * Drives one wallet-transfer UI element, chosen by m_Data, from static transfer state in
 * TransPassjudge and WalletEventHandle. Start looks up the element's Text or InputField on the
 * same GameObject. OnEnable zeroes the fee and deduction labels and fills the UID and amount
 * fields. Update rewrites the labels each frame, taking the fee as 1% of the amount and the
 * deduction as 101%. OnDisable zeroes the two computed labels again.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalletInputDataChange : MonoBehaviour 
{
    [SerializeField]
    public enum DataTypeWallet
    {
        UID,
        TRANS_AMOUNT,
        FEE,
        AMOUNT,
        TRADETIP,
        TRADEID,
        TRADESUC
    }

    /// <summary>
    /// Picks the value this instance shows; only the branches matching it run.
    /// </summary>
    public DataTypeWallet m_Data = DataTypeWallet.UID;

    private Text m_Text;

    private InputField m_InputField;

    private void Start()
    {
        // Either lookup may be null when the GameObject lacks that component, so every later use
        // checks first. Unity calls the first OnEnable before Start, so that call finds both
        // fields null and sets nothing.
        m_Text = gameObject.GetComponent<Text>();
        m_InputField = gameObject.GetComponent<InputField>();
    }

    private void OnEnable()
    {
        if(m_Text != null)
        {
            if(m_Data == DataTypeWallet.FEE)
            {
                m_Text.text = "手续费： 0.0000 ACET";
            }
            if (m_Data == DataTypeWallet.AMOUNT)
            {
                m_Text.text = "实际扣除数量： 0.0000 ACET";
            }
        }

        if (m_InputField != null)
        {
            if(m_Data == DataTypeWallet.UID)
            {
                m_InputField.text = TransPassjudge.TransID;
            }
            if (m_Data == DataTypeWallet.TRANS_AMOUNT)
            {
                m_InputField.text = TransPassjudge.TransAmount;
            }
        }
    }

    /// <summary>
    /// Recomputes every frame, so the labels follow TransPassjudge.TransAmount as it changes.
    /// </summary>
    private void Update()
    {
        if (m_Text != null)
        {
            if (m_Data == DataTypeWallet.FEE && TransPassjudge.TransAmount != null && TransPassjudge.TransAmount != string.Empty)
            { 
                // The fee is 1% of the amount, and double.Parse throws on non-numeric text.
                // Splitting on the point lets the fraction be padded or cut to four digits: "250"
                // gives 2.5, parts "2" and "5", shown as 2.5000.
                string[] vs = (double.Parse(TransPassjudge.TransAmount) * 0.01).ToString().Split('.');
                if(vs.Length == 1)
                {
                    m_Text.text = "手续费： " + vs[0] + ".0000 ACET";
                }
                else if (vs.Length == 2)
                {
                    // Padding and then taking four characters truncates rather than rounds, so a
                    // fraction of 123456 becomes 1234.
                    vs[1] = vs[1] + "0000";
                    vs[1] = vs[1].Substring(0,4);
                    m_Text.text = "手续费： " + vs[0] + "." + vs[1] + " ACET";
                }
                else
                {
                    m_Text.text = "手续费： 0.0000 ACET";
                }
            }
            if (m_Data == DataTypeWallet.AMOUNT && TransPassjudge.TransAmount != null && TransPassjudge.TransAmount != string.Empty)
            {
                // The deducted total is the amount plus the 1% fee: "250" gives 252.5, shown as
                // 252.5000.
                string str = (double.Parse(TransPassjudge.TransAmount) * 1.01).ToString();
                string[] vs = str.Split('.');
                if (vs.Length == 1)
                {
                    m_Text.text = "实际扣除数量： " + vs[0] + ".0000 ACET";
                }
                else if (vs.Length == 2)
                {
                    vs[1] = vs[1] + "0000";
                    vs[1] = vs[1].Substring(0, 4);
                    m_Text.text = "实际扣除数量： " + vs[0] + "." + vs[1] + " ACET";
                }
                else
                { 
                    m_Text.text = "实际扣除数量： 0.0000 ACET";
                }
            }
            if(m_Data == DataTypeWallet.TRADETIP)
            {
                // The amount is shown as stored, without the four-digit formatting, and rich-text
                // color tags highlight it.
                m_Text.text = "您即将转账 <color=#f5b300>" + TransPassjudge.TransAmount + "</color><color=#f5b300>ACET</color>至";
            }
            if(m_Data == DataTypeWallet.TRADEID)
            {
                m_Text.text = "<color=#63a5ff>" + WalletEventHandle.Name + "</color>" + "<color=#63a5ff>(UID:</color><color=#63a5ff>" + WalletEventHandle.ID + "</color><color=#63a5ff>)</color>";
            }
            if(m_Data == DataTypeWallet.TRADESUC)
            {
                m_Text.text = "已经转出<color=#f5b300> " + TransPassjudge.TransAmount + " </color><color=#f5b300>ACET</color>";
            }
        }

        if (m_InputField != null)
        {
            // Rewrites the field from the stored amount each frame, so the field always mirrors
            // TransPassjudge.TransAmount.
            if (m_Data == DataTypeWallet.TRANS_AMOUNT)
            {
                m_InputField.text = TransPassjudge.TransAmount;
            }
        }
    }

    private void OnDisable()
    {
        // Only the two computed labels are reset; the other labels keep their text until the next
        // Update.
        if (m_Text != null)
        {
            if (m_Data == DataTypeWallet.FEE)
            {
                m_Text.text = "手续费： 0.0000 ACET";
            }
            if (m_Data == DataTypeWallet.AMOUNT)
            {
                m_Text.text = "实际扣除数量： 0.0000 ACET";
            }
        }
    }

}
