/*
 * Resets the shared TransPassjudge transfer fields and PhoneCode.m_Code, either on demand through
 * ClearMsg or on disable while the static Clear flag is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearTransMsg : MonoBehaviour {

    public static bool Clear = true;

    public InputField ID;
    public InputField Amount;

    // Use this for initialization
    void Start ()
    {
        Clear = true;
    }
	
	/// <summary>
	/// The null checks let this serve panels that lack an ID or Amount field; the amount resets to
	/// "500.0000", not null.
	/// </summary>
	public void ClearMsg()
    {
        if (ID!=null)
        {
            ID.text = null;
        }

        if (Amount != null)
        {
            Amount.text = null;
        }
        TransPassjudge.TransID= null;
        TransPassjudge.TransAmount = "500.0000";
        TransPassjudge.Old_TransPass = null;
        TransPassjudge.TransPass = null;
        TransPassjudge.Confirm_TransPass = null;
        TransPassjudge.TransPhoneCode = null;
        PhoneCode.m_Code = null;
    }

    /// <summary>
    /// Runs the same reset as ClearMsg without touching the input fields, and is skipped whenever
    /// Clear is false.
    /// </summary>
    void OnDisable()
    {
        if (Clear)
        {
            TransPassjudge.TransID = null;
            TransPassjudge.TransAmount = "500.0000";
            TransPassjudge.Old_TransPass = null;
            TransPassjudge.TransPass = null;
            TransPassjudge.Confirm_TransPass = null;
            TransPassjudge.TransPhoneCode = null;
            PhoneCode.m_Code = null;
        }
    }
}
