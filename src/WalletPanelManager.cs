/*
 * Drives the wallet UI: two sliding pages, popups, a card drawer and an agreement toggle.
 * SwitchPanel and OpenCard animate with DOTween and finish their state changes in OnComplete
 * callbacks. OnDisable returns the pages, several popups and the toggle to their start state, so a
 * reopened wallet begins on the first page. WalletMSG calls OpenWallet and switches TradePass and
 * QuartMyTransPanAgain to step through a trade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class WalletPanelManager : MonoBehaviour {

    public GameObject m_Toggle;
    public Toggle M_Toggle;
 
    public GameObject[] WalletPanel;
    public GameObject FirstPass;
    public GameObject OpenWalletWin;
    public GameObject NoMoney;
    public GameObject SafeTip;
    public GameObject TradePass;
    public GameObject MyCard;
    public GameObject MyCardPan;
    public GameObject Suc;
    public GameObject MyQRCode;
    public GameObject QuaryMyTransPan;
    public GameObject QuartMyTransPanAgain;
    public GameObject OpenItem;
    /// <summary>
    /// True while the card drawer is closed; it flips only when an OpenCard tween completes, or in
    /// ResetCard.
    /// </summary>
    public bool b_OpenCard=true;
    // Use this for initialization
    void Start()
    {
        M_Toggle.isOn = false;
        // Both the Toggle and its image start off, so the agree button starts disabled.
        ToggleChange(false);
    }

    private void OnDisable()
    {
        // WalletPanel needs at least two pages: index 0 is the first page and index 1 the page
        // that slides in.
        WalletPanel[0].SetActive(true);
        WalletPanel[1].SetActive(false);
        M_Toggle.isOn = false;
        ToggleChange(false);
        FirstPass.SetActive(false);
        OpenWalletWin.SetActive(false);
        NoMoney.SetActive(false);
        MyQRCode.SetActive(false);
    }

    //关闭开通钱包窗口
    public void CloseTicketsPan()
    {
        OpenWalletWin.SetActive(false);
    }
    //关闭设定密码窗口
    public void CloseSetPassPanel()
    {
        FirstPass.SetActive(false);
    }
    //打开钱包窗口
    public void OpenWallet()
    {
        FirstPass.SetActive(false);
        OpenWalletWin.SetActive(true);
        //开通钱包花费的金币值====xml表读取
        OpenWalletWin.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = ParXmlLanguage.LangList[250]+ ParXmlLanguage.LangList[505]+StateValueParse.GetCostByName("createWalletGold").cost+ ParXmlLanguage.LangList[50]; 
        OpenWalletWin.transform.GetChild(0).GetChild(1).GetComponent<Text>().text =ParXmlLanguage.LangList[422];
    }
    //打开密码输入界面
    public void OpenPass()
    {
        TradePass.SetActive(true);
    }
    //关闭密码输入界面
    public void ClosePass()
    {
        TradePass.SetActive(false);
    }
    //打开安全提示
    public void OpenSafeTip()
    {
        SafeTip.SetActive(true);
    }
    //打开支付成功提示面板
    public void OpenSuc()
    {
        Suc.SetActive(true);
        // Started by name because StopCoroutine with a string stops only coroutines started with
        // that same string, as StopIE does.
        StartCoroutine("CloseSucPan");
    }
    //关闭支付成功提示的IE
    public void StopIE()
    {
        StopCoroutine("CloseSucPan");
    }
    public IEnumerator CloseSucPan()
    {
        yield return new WaitForSeconds(3f);
        // After three seconds the success popup hides and the view slides back to the first page.
        Suc.SetActive(false);
        SwitchPanel(false);
    }
    //转换钱包的面板
    /// <summary>
    /// bool为true-第二个面板进入
    /// bool为false-第一个面板进入
    /// </summary>
    /// <param name="GoNext"></param>
    public void SwitchPanel(bool GoNext)
    {
        if (GoNext)
        {
            // Page 1 starts 1080 units to the right and slides to x = 0 in 0.2 s; page 0 hides
            // only after the slide ends, so both pages show during the move.
            WalletPanel[1].transform.localPosition = new Vector3(1080, 0, 0);
            WalletPanel[1].SetActive(true);
            WalletPanel[1].transform.DOLocalMoveX(0, 0.2f).OnComplete(() => {
                WalletPanel[0].SetActive(false);
                });
        }
        else
        {
            WalletPanel[0].SetActive(true);
            WalletPanel[1].transform.DOLocalMoveX(1080, 0.2f).OnComplete(() => {
                WalletPanel[1].SetActive(false);
                });
        }
    }
    public void OpenCard()
    {
        // The button stays disabled until the tween completes, so a second click cannot start
        // another move before b_OpenCard flips.
        OpenItem.GetComponent<Button>().enabled = false;
        if (b_OpenCard)
        {
            // Opening slides the panel down 555 units from where it is and shows MyCard at the
            // end; closing hides MyCard first, then slides up 555.
            MyCardPan.transform.DOLocalMoveY(MyCardPan.transform.localPosition.y - 555, 0.2f).OnComplete(() => {
                MyCard.SetActive(true);
                b_OpenCard = false;
                OpenItem.GetComponent<Button>().enabled = true;
    
            });
  
        }
        else
        {
            MyCard.SetActive(false);
            MyCardPan.transform.DOLocalMoveY(MyCardPan.transform.localPosition.y + 555, 0.2f).OnComplete(() => {
                b_OpenCard = true;
                OpenItem.GetComponent<Button>().enabled = true;
             });

        }
    }
    public void ResetCard()
    {
        if (!b_OpenCard)
        {
            // Moves the panel back up 555 units without a tween, restoring the closed state.
            MyCardPan.transform.localPosition = new Vector2(MyCardPan.transform.localPosition.x, MyCardPan.transform.localPosition.y + 555);
            b_OpenCard = true;
        }
    }
    public void ToggleChange(bool isOn)
    {
        m_Toggle.GetComponent<Image>().SetNativeSize();
        // Shows Agree1 with the button enabled when on, or Agree2 with it disabled when off, both
        // loaded from AssetLoad.ABFile.
        if (isOn)
        {
            m_Toggle.GetComponent<Image>().sprite = AssetLoad.ABFile.LoadAsset<Sprite>("Agree1");
            m_Toggle.GetComponent<Button>().enabled = true;
        }
        else
        {
            m_Toggle.GetComponent<Image>().sprite = AssetLoad.ABFile.LoadAsset<Sprite>("Agree2");
            m_Toggle.GetComponent<Button>().enabled = false;
        }
    }
}
