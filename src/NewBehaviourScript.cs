/*
 * Click replaces m_Image's texture with a 256-pixel QR code of m_str.
 */
using UnityEngine;
using UnityEngine.UI;
public class NewBehaviourScript : MonoBehaviour
{
    public string m_str;
    public RawImage m_Image;
    public void Click()
    {
        m_Image.texture = QRHelper.GetQRTexturn(m_str,256); //生成指定宽高的二维码图片
    }
}
