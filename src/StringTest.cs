using UnityEngine;
using UnityEngine.UI;

public class StringTest : MonoBehaviour
{
    public int m_Int;
    public Text m_TT;

    public Image m_Im;
    // Use this for initialization
    void Start()
    {
        Texture2D texture = QRHelper.GetQRTexturn("pp", 256);
        // The rect must match the 256-pixel size requested above; the pivot sits at the
        // bottom-left.
        m_Im.overrideSprite = Sprite.Create(texture, new Rect(0, 0, 256, 256), Vector2.zero);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
