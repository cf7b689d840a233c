/*
 * Collects the name, ID number and three pictures for identity verification, checks them and
 * starts the upload. SendMsg validates the inputs, then starts a background thread whose only job
 * is to set PictureReady. The next Update sees the flag, encodes the three RealNameTex textures as
 * JPEG and starts HttpRealName.SendRealNameOne as a coroutine on this object. Starting the upload
 * also disables the submit button through RealNameClickLimit.Click. HttpMsgBack handles the reply
 * and calls InputClear on success; disabling this object also clears the inputs.
 */
using LitJson;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class RealNameWriteEnd : MonoBehaviour
{
    /// <summary>
    /// Static slots for the three pictures, filled elsewhere; indexes 0, 1 and 2 become the imageZ,
    /// imageF and imageHand form parts.
    /// </summary>
    public static Texture2D[] RealNameTex = new Texture2D[3];

    private RealNameClickLimit ClickLimit;

    private string Name;
    private string IDNumber;

    private IDCardValidation m_IDCode;

    private string UID;

    public GameObject Msg;

    public GameObject m_Loading;

    protected HttpRealName HTTP;

    /// <summary>
    /// Set to 1 on the worker thread and read on the main thread in Update.
    /// </summary>
    private int PictureReady;

    //线程
    private Thread Tread_Pic;

    /// <summary>
    /// Plain values as typed; Name and IDNumber hold the RSA_.CreatRSA results of "UID#value".
    /// </summary>
    private string id;
    private string Peo_name;

    void Start()
    {
        // Created with new and used only for its URLs and coroutine method; the coroutine itself
        // runs through this object's StartCoroutine.
        HTTP = new HttpRealName();
        HTTP.Init();

        m_IDCode = new IDCardValidation();

        // Read once in Start, so the role ID must be set before this object first starts.
        UID = PeopleData.GetInstance().m_Attribute.m_dwRoleID.ToString();

    }

    private void OnEnable()
    {
        AvatarSample.m_AvatarType = AvatarSampleType.RealName;

        ClickLimit = gameObject.GetComponent<RealNameClickLimit>();
    }

    private void OnDisable()
    {
        InputClear();
    }

    void Update()
    {
        // Main-thread side of the hand-off: reset the flag, encode and send, then drop the thread.
        if (PictureReady == 1)
        {
            PictureReady = 0;
            PictureSave();
            Tread_Pic.Abort();
            Tread_Pic = null;
        }
    }

    //写名字
    public void WriteName(string str)
    {
        Peo_name = str;
        // Example: UID 1001 and name "abc" give "1001#abc", which is then replaced by its
        // RSA_.CreatRSA result.
        Name = UID + "#" + str;
        Name = RSA_.CreatRSA(Name);
    }

    //写身份证号
    public void WriteIDNumber(string str)
    {
        id = str;
        IDNumber = UID + "#" + str;
        IDNumber = RSA_.CreatRSA(IDNumber);
    }

    //执行
    public void SendMsg()
    {
        // The ID is checked only when non-empty; the first branch below reports an empty ID
        // anyway.
        bool IDCodeRight = false;
        if (id != null && id != string.Empty)
        {
            IDCodeRight = m_IDCode.CheckIDCard(id);
        }


        // Checks run in order: missing text gives tip 450, a bad ID gives tip 33, and any missing
        // picture gives tip 450 again; the upload starts only when all pass.
        if (id == null || Peo_name == null || id == string.Empty || Peo_name == string.Empty)
        {
            Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

            GameObject tip = Instantiate(Msg, MsgPan);

            tip.GetComponent<Text>().text = ParXmlLanguage.LangList[450];
            
            tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);
        }
        else if (IDCodeRight == false)
        {
            Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

            GameObject tip = Instantiate(Msg, MsgPan);

            tip.GetComponent<Text>().text = ParXmlLanguage.LangList[33];

            tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);
        }
        else if (RealNameTex[0] == null || RealNameTex[1] == null || RealNameTex[2] == null)
        {
            Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

            GameObject tip = Instantiate(Msg, MsgPan);

            tip.GetComponent<Text>().text = ParXmlLanguage.LangList[450];

            tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);
        }
        else
        {
            // Rebuilds Name and IDNumber from the stored plain values, because InputClear may have
            // emptied them while Peo_name and id kept theirs.
            WriteName(Peo_name);
            WriteIDNumber(id);
            LoadingReset();

            // The thread only raises the ready flag; encoding and sending happen in the next
            // Update on the main thread.
            Tread_Pic = new Thread(new ThreadStart(PictureStart));
            Tread_Pic.IsBackground = true;
            Tread_Pic.Start();  //启动线程
        }
    }

    public void PictureStart()
    {
        PictureReady = 1;
    }

    //图片压缩
    public void PictureSave()
    {
        List<byte[]> BytesList = new List<byte[]>();
        try
        {
            // Expects all three slots filled; a slot emptied after SendMsg's check throws here and
            // reaches the catch.
            for (int i = 0; i < RealNameTex.Length; i++)
            {
                // Quality 20 on the 1 to 100 JPEG scale keeps the upload small.
                BytesList.Add(RealNameTex[i].EncodeToJPG(20));
            }

            StartCoroutine(HTTP.SendRealNameOne(BytesList[0], BytesList[1], BytesList[2], Name, IDNumber));

            // Disables the submit button until HttpMsgBack sees a reply or an error.
            RealNameClickLimit.Click = false;
        }
        catch (System.Exception)
        {
            Transform MsgPan = GameObject.FindGameObjectWithTag("WalletTips").transform;

            GameObject tip = Instantiate(Msg, MsgPan);

            tip.GetComponent<Text>().text = "压缩图片出错";

            tip.GetComponent<Transform>().localPosition = new Vector3(0, -588, 0);

            // Rethrows after showing the tip, so the exception still reaches the caller.
            throw;
        }
    }

    //清空输入框
    public void InputClear()
    {
        // Clears only the prepared strings and the pictures; Peo_name and id keep their values.
        Name=string.Empty;
        IDNumber=string.Empty;
        PictureClear();
    }

    //图片清空
    public void PictureClear()
    {
        for (int i = 0; i < RealNameTex.Length; i++)
        {
            RealNameTex[i] = null;
        }
    }

    //加载一次
    public void LoadingReset()
    {
        // Child index 1 of m_Loading must hold a Text.
        m_Loading.transform.GetChild(1).gameObject.GetComponent<Text>().text = "上传中";
        m_Loading.SetActive(true);
    }
}
