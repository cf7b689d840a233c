using UnityEngine;
using UnityEngine.UI;
//Image组件支持加载函数
public class ImageLoad : MonoBehaviour
{
    //对应图片的文件名
    public string m_ResName;
    //对应图片数据
    protected Image m_curIm;
    // Use this for initialization
    void Start()
    {
        m_curIm = GetComponent<Image>();
        // overrideSprite takes precedence. If the asset is missing it is null and the Image falls
        // back to sprite.
        m_curIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_ResName);
    }
}
