/*
 * Shows the player's wallet address as a QR texture and text, and takes scanned addresses as the
 * trade target. Scan results arrive through ScanQRCoder.EVENT_WalletQR while enabled, or through
 * the static BackQRLocation that Update polls. Both paths write TransPassJudge.TransLoaction and
 * the QRLoacation field.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalletQR : MonoBehaviour {

    //二维码
    public RawImage QR_RawImage;
    /// <summary>
    /// MyQRLoacation界面的地址行
    /// </summary>
    public InputField QRLoacation;
    /// <summary>
    /// MyQRLoacation界面的显示的地址(字数多)
    /// </summary>
    public Text MyLoacation;
    /// <summary>
    /// MyQRLoacation界面的显示的地址(字数少)
    /// </summary>
    public Text S_MyLoacation;
    public  static string QR_WalletLocation =string.Empty;
   /// <summary>
   /// Update中判断是否是第一次生成钱包地址
   /// </summary>
    public bool Creat;
    public static string BackQRLocation = string.Empty;
    private void OnEnable()
    {
        AvatarSample.m_AvatarType = AvatarSampleType.QRCode;
        ScanQRCoder.EVENT_WalletQR += GetBackQRCode;
        // The handler is removed in OnDisable, so scans reach this panel only while it is enabled;
        // Creat makes Update fill the address text once per enable.
        Creat = true;
    }
    private void OnDisable()
    {
        ScanQRCoder.EVENT_WalletQR -= GetBackQRCode;
    }
    private void OnDestroy()
    {
        // These statics outlive the object, so they are cleared when it is destroyed.
        QR_WalletLocation=string.Empty;
        BackQRLocation = string.Empty;
    }
    public void CreatQRImage()
    {
        try
        {
            do
            {
                // Repeats the call with size 256 until QRHelper returns a texture.
                QR_RawImage.texture = QRHelper.GetQRTexturn(QR_WalletLocation, 256);
            } while (QR_RawImage.texture==null);
            
        }
        catch (System.Exception)
        {
            throw;
        }
    }
    /// <summary>
    /// 从扫描其中获取的界面
    /// </summary>
    /// <param name="str"></param>
    public void GetBackQRCode(string str)
    {
        TransPassJudge.TransLoaction=str;
        QRLoacation.text = str;
    }
    public void GetPicBackQRCode(string str)
    {
        TransPassJudge.TransLoaction = str;
        QRLoacation.text = str;
    }
    private void Update()
    {
        //为什么当即创建而不是OnEnable之中创建因为手机中不是同时加载数据的，第一选项也无
        if (Creat && QR_WalletLocation != string.Empty)
        {
            // An address of 14 or more characters shows its first 7, five dots and its last 7, so
            // 20 characters display as 19; a shorter one leaves MyLoacation unchanged.
            if (QR_WalletLocation.Length >= 14)
            {
                MyLoacation.text = QR_WalletLocation.Substring(0, 7) + "....." + QR_WalletLocation.Substring(QR_WalletLocation.Length - 7, 7);
            }
            S_MyLoacation.text = QR_WalletLocation;
             Creat = false;
        }
        //AlbumReadWrite就再次获取长时间的扫描结果
        if (BackQRLocation!=string.Empty)
        {
            GetPicBackQRCode(BackQRLocation);
            // Cleared after use so each stored result is applied only once.
            BackQRLocation = string.Empty;
        }
    }
}
