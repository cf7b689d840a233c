/*
 * Polls each frame for the reply text that HttpRealName's upload coroutine leaves in the static
 * HttpRealName.HttpMsg. It parses that text with JsonUtility into HttpBackJason and turns the
 * status into on-screen feedback. The two classes share only static fields: HttpMsg carries a
 * reply, b_HttpError flags a transport failure, and RealNameClickLimit.Click is set back to true
 * so the submit button works again. On status 1 with the expected message, the form is cleared,
 * the verify field in PeopleData is set to 3 and the main panel returns after two seconds. Every
 * other outcome shows a tip from the language table and hides SucPan after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HttpMsgBack : MonoBehaviour
{
    /// <summary>
    /// Shape of the JSON reply; JsonUtility fills these public fields by matching key names, so
    /// renaming one stops it from being filled.
    /// </summary>
    public class HttpBackJason
    {
        public int status;      //请求状态
        public string message;  //描述
        public int datas;       //请求数据
    }

    //判断出问题没
    public static bool b_HttpError;

    /// <summary>
    /// Taken from the same GameObject in Start; used to clear the form after a successful reply.
    /// </summary>
    RealNameWriteEnd m_Message;

    /// <summary>
    /// Last parsed reply; each call to BackJason replaces it.
    /// </summary>
    public HttpMsgBack.HttpBackJason m_httpbackJason;

    /// <summary>
    /// Result panel; child index 1 must hold the Text that receives the outcome message.
    /// </summary>
    public GameObject SucPan;
    /// <summary>
    /// Prefab for the floating tip, instantiated under the object tagged WalletTips.
    /// </summary>
    public GameObject Msg;

    PanelManage m_PanelManage;


    void Start()
    {
        m_Message = gameObject.GetComponent<RealNameWriteEnd>();

        // Needs an object tagged PanelManage in the scene; if there is none, FindGameObjectWithTag
        // returns null and this line throws.
        m_PanelManage = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
    }

    private void OnEnable()
    {
        // Clears an error left from an earlier attempt, so a stale flag does not show the failure
        // tip as soon as the panel opens.
        b_HttpError = false;
    }


    void Update()
    {
        // An error flag wins: the reply branch is skipped for that frame and the else branch
        // reports the failure.
        if (b_HttpError == false)
        {
            if (HttpRealName.HttpMsg != null && HttpRealName.HttpMsg != string.Empty)
            {
                BackJason(HttpRealName.HttpMsg);

                // Emptied right after parsing so the same reply is handled only once; the next
                // frame sees an empty string and does nothing.
                HttpRealName.HttpMsg = string.Empty;

                // Lets RealNameClickLimit enable the submit button again, whatever the status
                // turns out to be.
                RealNameClickLimit.Click = true;

                // Success needs both status 1 and this exact message string; status 1 with any
                // other message falls to the final else.
                if (m_httpbackJason.status == 1 && m_httpbackJason.message == "请求成功")
                {
                    m_Message.InputClear();

                    // Writes 3 into the shared verify field, which RealNameType.Update watches and
                    // which sends later clicks through its case 3.
                    PeopleData.GetInstance().m_Attribute.m_btIDCardVerify = 3;

                    SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[506];

                    // SucPan stays visible; the coroutine returns to the main panel after 2 s.
                    StartCoroutine(IE_BackMain());
                }
                else if (m_httpbackJason.status == -2)
                {
                    // The failure branches differ only in the tip's language entry: -2 uses 512, 0
                    // uses 511, -1 and any unlisted status use 510, and -3 uses 507.
                    SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[380];

                    Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

                    GameObject tip = Instantiate(Msg, MsgPan);

                    tip.GetComponent<Text>().text = ParXmlLanguage.LangList[512];

                    // Local offset under WalletTips; every tip created in HttpMsgBack and
                    // RealNameWriteEnd uses the same -588.
                    tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

                    StartCoroutine(IE_CloseWin());
                }
                else if (m_httpbackJason.status == 0)
                {
                    SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[380];

                    Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

                    GameObject tip = Instantiate(Msg, MsgPan);

                    tip.GetComponent<Text>().text = ParXmlLanguage.LangList[511];

                    tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

                    StartCoroutine(IE_CloseWin());
                }
                else if (m_httpbackJason.status == -1)
                {
                    SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[380];

                    Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

                    GameObject tip = Instantiate(Msg, MsgPan);

                    tip.GetComponent<Text>().text = ParXmlLanguage.LangList[510];

                    tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

                    StartCoroutine(IE_CloseWin());
                }
                else if (m_httpbackJason.status == -3)
                {
                    SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[380];

                    Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

                    GameObject tip = Instantiate(Msg, MsgPan);

                    tip.GetComponent<Text>().text = ParXmlLanguage.LangList[507];

                    tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

                    StartCoroutine(IE_CloseWin());
                }
                else
                {
                    SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[380];

                    Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

                    GameObject tip = Instantiate(Msg, MsgPan);

                    tip.GetComponent<Text>().text = ParXmlLanguage.LangList[510];

                    tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

                    StartCoroutine(IE_CloseWin());
                }
            }
        }
        else
        {
            // Reset first so the failure is reported once, not on every frame.
            b_HttpError = false;

            SucPan.transform.GetChild(1).GetComponent<Text>().text = ParXmlLanguage.LangList[13];

            Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

            GameObject tip = Instantiate(Msg, MsgPan);

            tip.GetComponent<Text>().text = ParXmlLanguage.LangList[509];

            tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

            // No reply will come after a transport error, so the button is enabled again here
            // rather than in the reply branch.
            RealNameClickLimit.Click = true;

            StartCoroutine(IE_CloseWin());
        }
    }

    /// <summary>
    /// Waits 2 seconds so the success text can be read, then asks PanelManage to go back to the
    /// main panel.
    /// </summary>
    IEnumerator IE_BackMain()
    {
        yield return new WaitForSeconds(2.0f);

        m_PanelManage.BackMain();
    }

    /// <summary>
    /// Hides the result panel 1 second after a failure tip.
    /// </summary>
    IEnumerator IE_CloseWin()
    {
        yield return new WaitForSeconds(1.0f);

        SucPan.SetActive(false);
    }



    /// <summary>
    /// Activates obj and uses DOTween to scale it to 1.2 over 0.4 s, then back to 1 over 0.3 s, for
    /// a short pop.
    /// </summary>
    public void ButtonAppear(GameObject obj)
    {
        obj.SetActive(true);

        obj.transform.DOScale(new Vector3(1.2f, 1.2f, 1.0f), 0.4f).OnComplete(() =>
        {
            // 缩放为 1
            obj.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.3f).OnComplete(() =>
            {
            });
        });
    }

    /// <summary>
    ///解析
    /// </summary>
    /// <param name="str"></param>
    public void BackJason(string str)
    {
        // Keys missing from str leave field defaults, so a reply without status reads as 0 and
        // takes the status-0 branch.
        m_httpbackJason = JsonUtility.FromJson<HttpMsgBack.HttpBackJason>(str);
    }
}
