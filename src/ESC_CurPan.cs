/*
 * While enabled, this silences the wallet-wide Escape handler by lowering
 * ESC_WalletBackMain.BackMain, and lets Escape close only this panel and its optional Mask;
 * disabling restores the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ESC_CurPan : MonoBehaviour {

    public GameObject Mask;

    void OnEnable()
    {
        ESC_WalletBackMain.BackMain = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.gameObject.SetActive(false);
            if (Mask!=null)
            {
                Mask.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        ESC_WalletBackMain.BackMain = true;
    }
}
