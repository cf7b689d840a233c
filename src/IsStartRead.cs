/*
 * Acts on the result of the version check. Once the static flags set by JudgeVersion's VersionTrue
 * or VersionFalse say a result has arrived, it unregisters the version and network listeners. It
 * then either opens Start_Read and disables the JudgeVersion component, or shows the download tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class IsStartRead : MonoBehaviour {

    public static bool GoToStartRead;
    public GameObject DownLoadTip;
    public static bool IsGoToStartRead = false;
    public GameObject Start_Read;
    public JudgeVersion m_Version;

    // Use this for initialization
    void Start () {
        // Both flags are static and keep their values across scene loads, so they are reset here
        // to stop an earlier result from acting at once.
        IsGoToStartRead = false;
        GoToStartRead = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Neither flag is cleared below, so once a result is in, the chosen branch runs again on
        // every later frame.
        if(IsGoToStartRead)
        {
            if (GoToStartRead)
            {
                StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_VERSION_FALSE, JudgeVersion.VersionFalse, gameObject);
                StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_VERSION_TRUE, JudgeVersion.VersionTrue, gameObject);
                StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_NETWORK_ERROR, SetLogin.NetwordError, gameObject);
                Start_Read.SetActive(true);
                // Disabling JudgeVersion stops its Update, which ends both its five-second resend
                // timer and its polling for the login reply.
                m_Version.enabled = false;
            }
            else
            {
                StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_VERSION_FALSE, JudgeVersion.VersionFalse, gameObject);
                StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_VERSION_TRUE, JudgeVersion.VersionTrue, gameObject);
                StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_NETWORK_ERROR, SetLogin.NetwordError, gameObject);
                DownLoadTip.SetActive(true);
            }
        }
    }
}
