/*
 * Popup controller that matches WalletPasswordSet but is driven by WalletRecieveMsg flags, and
 * clears typed values on the TransPassJudge in m_Message instead of on static fields. Update polls
 * four static flags each frame and lowers each one after handling it. The log opens and closes
 * with a 0.5 second DOTween slide, the outside tip hides after 1.5 seconds, and
 * ESC_WalletBackMain.BackMain is lowered while the log or the success popup is open.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WalletWindowsSet : MonoBehaviour
{
    public static bool GetNewTransLog;
    //OpenWallet
    public GameObject SafeTips;
    public GameObject FirstSet;
    public GameObject TransAccTipInside;
    public GameObject TransAccTipOutside;
    public GameObject TransOut;
    public GameObject Mask;
    public GameObject Mask_;
    public GameObject TransLog;
    public GameObject TradeSucess;
    /// <summary>
    /// Must be assigned, because the first-password and cancel paths write to it without a null
    /// check.
    /// </summary>
    public TransPassJudge m_Message;

    // Use this for initialization
    void Start()
    {
        GetNewTransLog = true;
    }

    /// <summary>
    /// Deactivation stops running coroutines, so these resets keep a tip or popup from a previous
    /// session from staying open.
    /// </summary>
    void OnEnable()
    {
        SafeTips.SetActive(false);
        FirstSet.SetActive(false);
        Mask_.SetActive(false);
        TransAccTipOutside.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (WalletRecieveMsg.FirstOpen)
        {
            JudgeFirstOpen();
            WalletRecieveMsg.FirstOpen = false;
        }

        // Clears the phone code and both typed passwords after success so the next form starts
        // empty.
        if (WalletRecieveMsg.FirstPassSet)
        {
            SuccessFirstCreatPass();
            WalletRecieveMsg.FirstPassSet = false;
            PhoneCode.m_Code = null;
            m_Message.TransPass = null;
            m_Message.Confirm_TransPass = null;
        }

        // TransOK opens the transfer password popup, and TransConfirm later closes it and shows
        // the success popup.
        if (WalletRecieveMsg.TransOK)
        {
            TransOutPass();
            WalletRecieveMsg.TransOK = false;
        }

        if (WalletRecieveMsg.TransConfirm)
        {
            TransOutPassIsOK();
            WalletRecieveMsg.TransConfirm = false;
        }


    }

    public void JudgeFirstOpen()
    {
        SafeTips.SetActive(true);
    }

    /// <summary>
    /// Swaps the safety tips for the first-password form and shows Mask_ behind it.
    /// </summary>
    public void CreatFirstPassSet()
    {
        SafeTips.SetActive(false);
        FirstSet.SetActive(true);
        Mask_.SetActive(true);
    }

    public void SuccessFirstCreatPass()
    {
        SafeTips.SetActive(false);
        FirstSet.SetActive(false);
        Mask_.SetActive(false);
    }

    /// <summary>
    /// Activates the log before tweening it to x 0, and takes Escape over by lowering BackMain.
    /// </summary>
    public void TransLogAction()
    {
        TransLog.SetActive(true);
        TransLog.transform.DOLocalMoveX(0, 0.5f);
        ESC_WalletBackMain.BackMain = false;
    }

    /// <summary>
    /// ESC_TransLog calls this on Escape; it waits 0.5 seconds, the tween length, before
    /// deactivating the log and handing Escape back.
    /// </summary>
    public void CloseTransLogAction()
    {
        TransLog.transform.DOLocalMoveX(1620, 0.5f);
        StartCoroutine(DestroyTransLog());
    }

    public void InsideTransPan()
    {
        TransAccTipInside.SetActive(true);
        TransAccTipOutside.SetActive(false);
    }
    /// <summary>
    /// Overlapping calls each start a 1.5 second timer, so the earliest timer hides the tip.
    /// </summary>
    public void OutsideTransPan()
    {
        TransAccTipOutside.SetActive(true);
        StartCoroutine(DestroyTips());
    }

    public void TransOutPass()
    {
        TransOut.SetActive(true);
        Mask.SetActive(true);
    }

    /// <summary>
    /// Cancelling clears the password and phone code but leaves Confirm_TransPass as it was typed.
    /// </summary>
    public void CansleTransOut()
    {
        TransOut.SetActive(false);
        Mask.SetActive(false);
        m_Message.TransPass = null;
        m_Message.TransPhoneCode = null;
    }

    public void TransOutPassIsOK()
    {
        Debug.Log("转账成功");
        TransOut.SetActive(false);
        Mask.SetActive(false);
        TradeSucess.SetActive(true);
        ESC_WalletBackMain.BackMain = false;
    }

    /// <summary>
    /// Closing the success popup is what returns Escape to ESC_WalletBackMain.
    /// </summary>
    public void TradeOver()
    {
        TradeSucess.SetActive(false);
        ESC_WalletBackMain.BackMain = true;
    }

    IEnumerator DestroyTips()
    {
        yield return new WaitForSeconds(1.5f);
        TransAccTipOutside.SetActive(false);
    }

    IEnumerator DestroyTransLog()
    {
        yield return new WaitForSeconds(0.5f);
        TransLog.SetActive(false);
        ESC_WalletBackMain.BackMain = true;
    }
}
