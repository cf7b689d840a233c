/*
 * Handles a single Escape press per enabling: it goes to the BIT_IN panel when
 * ForgetTransPassback.ForgetTransPassbool is true, otherwise back to the previous panel.
 */
using UnityEngine;

public class ESC_ForgetTransPass : MonoBehaviour {

    bool ESC = false;

    void OnEnable()
    {
        ESC = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)&& ESC)
        {
            // Cleared before navigating, so further presses are ignored until OnEnable runs again.
            ESC = false;
            if (ForgetTransPassback.ForgetTransPassbool)
            {
                GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
                go.GetComponent<PanelManage>().GoPanelByInt((int)MainPanelName.BIT_IN);
            }
            else
            {
                GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
                go.GetComponent<PanelManage>().backPrePanel();
            }
        }
    }
}
