/*
 * A confirm dialog that disables the EscBackMain component on Btn while it is shown and restores
 * it when hidden; Yes closes it and asks PanelManage for panel 9, and No only closes it.
 */
using UnityEngine;

public class AccountSafePanel : MonoBehaviour
{
    public GameObject Btn;

    void OnEnable()
    {
        Btn.GetComponent<EscBackMain>().enabled = false;
    }

    void OnDisable()
    {
        Btn.GetComponent<EscBackMain>().enabled = true;
    }

    public void Yes()
    {
        this.gameObject.SetActive(false);
        GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
        go.GetComponent<PanelManage>().GoPanelByInt(9);
    }

    public void No()
    {
        this.gameObject.SetActive(false);
    }
}
