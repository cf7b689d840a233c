using UnityEngine;

/// <summary>
/// Checks the register form's ID number input; LoginAndCreate reads the result.
/// </summary>
public class IDCode : MonoBehaviour
{
    public static bool m_curIDQue;
    protected IDCardValidation m_Validation = new IDCardValidation();

    public void CheckID(string id)
    {
        m_curIDQue = m_Validation.CheckIDCard(id);
    }
}
