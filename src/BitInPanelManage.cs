/*
 * Button handlers that forward navigation to the PanelManage component. They look it up by the
 * "PanelManage" tag on every call, so nothing is cached, and a missing tagged object fails only at
 * click time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BitInPanelManage : MonoBehaviour {

    public void GoPanelByInt(int Pan)
    {
        GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
        go.GetComponent<PanelManage>().GoPanelByInt(Pan);
    }

    public void BackMainPan()
    {
        GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
        go.GetComponent<PanelManage>().BackMain();
    }

    /// <summary>
    /// Unlike BackMainPan, this also resets the SliderControl on the object tagged "Top".
    /// </summary>
    public void BackMain()
    {
        GameObject go1 = GameObject.FindGameObjectWithTag("PanelManage");
        go1.GetComponent<PanelManage>().BackMain();

        GameObject go2 = GameObject.FindGameObjectWithTag("Top");
        go2.GetComponent<SliderControl>().ResetPosition();
    }

    /// <summary>
    /// When ForgetTransPassback.ForgetTransPassbool is true it jumps to Pan; otherwise Pan is
    /// ignored and the previous panel is restored.
    /// </summary>
    public void ForgetBack(int Pan)
    {
        if (ForgetTransPassback.ForgetTransPassbool)
        {
            GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
            go.GetComponent<PanelManage>().GoPanelByInt(Pan);
        }
        else
        {
            GameObject go = GameObject.FindGameObjectWithTag("PanelManage");
            go.GetComponent<PanelManage>().backPrePanel();
        }
    }

}
