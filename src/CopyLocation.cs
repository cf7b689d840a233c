/*
 * Copies the wallet location held in WalletQR.QR_WalletLocation to the clipboard through the
 * PluginManager found on the camera tagged MainCamera.
 */
using UnityEngine;
using UnityEngine.UI;
public class CopyLocation : MonoBehaviour {
    PluginManager m_PluginManager;
    // Use this for initialization
    void Start () {
        // Start must run before Copy, or m_PluginManager is still null.
        m_PluginManager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PluginManager>();
    }
	
    public void Copy()
    {
        m_PluginManager.CopyToClipboard(WalletQR.QR_WalletLocation);
        Debug.Log(WalletQR.QR_WalletLocation);
    }
}
