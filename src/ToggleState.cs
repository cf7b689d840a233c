/*
 * Pairs two toggles with two SetOpenAndClose groups: a value change opens its own group, closes
 * the other and leaves only one toggle clickable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleState : MonoBehaviour
{
    public Toggle m_otherTog;
    protected Toggle m_Tog;
    public SetOpenAndClose m_SOAC;
    public SetOpenAndClose m_OtherSOAC;
    // Use this for initialization
    void Start ()
    {
        m_Tog = GetComponent<Toggle>();
	}

    public virtual void ValueChange(bool val)
    {
        m_SOAC.OpenObj();
        m_OtherSOAC.CloseObj();
        // With val true this toggle is locked and the other made clickable, and with val false the
        // reverse; the groups open and close the same way in both cases.
        m_Tog.interactable = !val;
        m_otherTog.interactable = val;
    }
    // Update is called once per frame
    void Update ()
    {
		
	}
}
