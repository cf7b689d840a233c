/*
 * Caches the RawImage and Image on its object when enabled and drops their texture and sprite when
 * disabled, so a hidden panel no longer holds the pictures it showed; either component may be
 * absent.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ImageClear : MonoBehaviour
{
    RawImage m_RawImage;

    Image m_Image;

    void OnEnable()
    {
        m_RawImage = gameObject.GetComponent<RawImage>();
        m_Image = gameObject.GetComponent<Image>();
    }

    private void OnDisable()
    {
        if (m_RawImage != null)
        {
            m_RawImage.texture = null;
        }
        if (m_Image != null)
        {
            m_Image.sprite = null;
        }
    }
}
