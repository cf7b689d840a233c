/*
 * Scans camera frames for a QR code and raises EVENT_WalletQR with its text. OnEnable resets state
 * and starts DeviceCamera. Update decodes one frame every m_Interval seconds through
 * QRHelper.DecodeQR. After the first non-empty result it stops the camera and ignores frames until
 * the component is enabled again.
 */
using System;
using Devices;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扫描二维码：打开摄像头，读取画面中的二维码 (ZXing.Net)，读到后发出 EVENT_WalletQR (钱包地址)
/// </summary>
public class ScanQRCoder : MonoBehaviour
{
    /// <summary>
    /// 扫描到二维码时发出，参数为二维码文字
    /// </summary>
    public static event Action<string> EVENT_WalletQR;

    /// <summary>
    /// 显示摄像头画面 (可不设)
    /// </summary>
    public RawImage m_CameraImage;

    /// <summary>
    /// 两次识别之间的秒数
    /// </summary>
    public float m_Interval = 0.2f;

    private float m_Wait;

    //本次打开是否已扫到
    private bool m_Done;

    private void OnEnable()
    {
        m_Done = false;
        m_Wait = 0;
        DeviceCamera.Play();
    }

    private void OnDisable()
    {
        DeviceCamera.Stop();
    }

    void Update()
    {
        if (m_Done)
            return;
        // m_Wait starts at 0, so the first frame after enabling is scanned at once.
        m_Wait -= Time.deltaTime;
        if (m_Wait > 0)
            return;
        m_Wait = m_Interval;

        Texture2D frame = DeviceCamera.GetFrame();
        if (frame == null)
            return;
        if (m_CameraImage != null)
            m_CameraImage.texture = frame;

        string text = QRHelper.DecodeQR(frame);
        if (string.IsNullOrEmpty(text))
            return;

        //扫到一次就停止，直到下次打开
        m_Done = true;
        DeviceCamera.Stop();
        if (EVENT_WalletQR != null)
            EVENT_WalletQR(text);
    }
}
