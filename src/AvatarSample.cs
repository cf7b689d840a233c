/*
 * Picks one image from the phone's photo album and routes it by the static m_AvatarType, which
 * must be set before OpenAlbum runs. Real-name photos go into a RealNameTex slot, and QR images
 * are decoded into a wallet address; every outcome lands in the static m_Result.
 */
using Devices;
using UnityEngine;

/// <summary>
/// 相册选图：实名认证时放入 RealNameWriteEnd.RealNameTex[i]，二维码时读出地址放入 WalletQR.BackQRLocation
/// </summary>
public class AvatarSample : MonoBehaviour
{
    /// <summary>
    /// 当前选图的用途 (RealNameWriteEnd / WalletQR 打开时设置)
    /// </summary>
    public static AvatarSampleType m_AvatarType = AvatarSampleType.Null;

    /// <summary>
    /// 上一次选图的结果
    /// </summary>
    public static ENUM_AVATAR_RESULT m_Result;

    /// <summary>
    /// 按钮：打开相册选一张图 (实名认证时 index 为照片序号 0..2)
    /// </summary>
    public void OpenAlbum(int index)
    {
        Texture2D tex = PhotoAlbum.Pick();
        // A null texture means no image came back; this is recorded as Cancel, and earlier photos
        // or addresses are left untouched.
        if (tex == null)
        {
            m_Result = ENUM_AVATAR_RESULT.eResult_Cancel;
            return;
        }

        // An out-of-range index falls through to Failed, e.g. index 3 with a three-slot array.
        if (m_AvatarType == AvatarSampleType.RealName && index >= 0 && index < RealNameWriteEnd.RealNameTex.Length)
        {
            RealNameWriteEnd.RealNameTex[index] = tex;
            m_Result = ENUM_AVATAR_RESULT.eResult_Picture;
        }
        else if (m_AvatarType == AvatarSampleType.QRCode)
        {
            string text = QRHelper.DecodeQR(tex);
            // An unreadable code sets Failed and keeps the previous BackQRLocation.
            if (string.IsNullOrEmpty(text))
            {
                m_Result = ENUM_AVATAR_RESULT.eResult_Failed;
                return;
            }
            //WalletQR.Update 读取
            WalletQR.BackQRLocation = text;
            m_Result = ENUM_AVATAR_RESULT.eResult_Success;
        }
        else
        {
            // This is also reached while m_AvatarType is still Null.
            m_Result = ENUM_AVATAR_RESULT.eResult_Failed;
        }
    }
}
