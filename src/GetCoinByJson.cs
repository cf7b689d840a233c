/*
 * Drives one coin-offer tile. Start looks up the offer for m_index through StateValueParse and
 * writes its coupon count and price into the two labels. OnEnable and Update show or hide the
 * extra images according to PayTimeCtrl.m_CoinOpen. Both branches load the same m_Sprs sprite from
 * AssetLoad.ABFile, and Update repeats that load every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCoinByJson : MonoBehaviour {
    public int m_index;
    public Text m_UpText;
    public Text m_DownText;
    public CoinUnit m_CU;
    public Image m_curIm;
    //增加独乐乐的图标和6.6都有的图片
    public Image m_Onlyone;
    public GameObject m_66Image;

    public string m_Sprs;
    void Start () {
        m_curIm = GetComponent<Image>();
        m_CU = StateValueParse.FindCoinByID(m_index);
        m_UpText.text = m_CU.Coupons + " " + ParXmlLanguage.LangList[388];
        m_DownText.text = "￥" + m_CU.discount.ToString();
	}
    private void OnEnable()
    {
        // OnEnable runs before Start on first activation, so the Image is fetched here before it
        // is used below.
        m_curIm = GetComponent<Image>();
        if (PayTimeCtrl.m_CoinOpen)
        {
            // Both extra images are optional; the null checks let a tile without them still work.
            if (m_Onlyone != null)
            {
                m_Onlyone.enabled = true;
            }
            if (m_66Image != null)
            {
                m_66Image.SetActive(true);
            }
            m_curIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_Sprs);
        }
        else
        {
            if (m_Onlyone != null)
            {
                m_Onlyone.enabled = false;
            }
            if (m_66Image != null)
            {
                m_66Image.SetActive(false);
            }
            m_curIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_Sprs);
        }
    }
    void Update () {
        if (PayTimeCtrl.m_CoinOpen)
        {
            if (m_Onlyone != null)
            {
                m_Onlyone.enabled = true;
            }
            if (m_66Image != null)
            {
                m_66Image.SetActive(true);
            }
            m_curIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_Sprs);
        }
        else
        {
            if (m_Onlyone != null)
            {
                m_Onlyone.enabled = false;
            }
            if (m_66Image != null)
            {
                m_66Image.SetActive(false);
            }
            m_curIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_Sprs);
        }
    }

    public void OpenSet(int st) {
    }
}
