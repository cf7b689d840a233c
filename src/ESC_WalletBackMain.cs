/*
 * Global Escape handler that returns to the main panel and resets the Top SliderControl, but only
 * while the static BackMain flag is true; other panels lower the flag to take Escape over.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ESC_WalletBackMain : MonoBehaviour
{

    public static bool BackMain=false;
	// Use this for initialization
	void Start ()
    {
        // Start sets it true once; every later change comes from other scripts.
        BackMain = true;
    } 
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape)&& BackMain)
        {
            GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
            go.GetComponent<PanelManage>().BackMain();

            GameObject go2 = GameObject.FindGameObjectWithTag("Top");
            go2.GetComponent<SliderControl>().ResetPosition();
        }
    }
}
