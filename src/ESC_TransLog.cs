using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ESC_TransLog : MonoBehaviour
{

    public WalletWindowsSet ESC;
    // Use this for initialization
    void Start()
    {

    } 
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Re-enables the wallet's Escape-to-main once the log starts closing.
            ESC.CloseTransLogAction();
            ESC_WalletBackMain.BackMain = true;
        }
    }
}
