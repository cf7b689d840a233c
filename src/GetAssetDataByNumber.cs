/*
 * Fills a display from one AuctionGoodsUint, choosing its data source by the entry's auction type.
 * Assets entries read tank data for the icon, name and score text, build a serial number such as
 * "NO:0007/500", and mark the first or the last serial with a sprite. All other entries read goods
 * data and set only the icon and the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAssetDataByNumber : MonoBehaviour
{
    protected TankAssetData m_curData;
    protected GoodsData m_curGoodsData;

    public Text m_Number;
    public Text m_Integral;
    public Image m_Im;
    public Text m_txtName;
    public Image m_Set;

    void Start()
    {

    }

    public void InitAssetData(AuctionGoodsUint agu)
    {
        if (agu.m_AT == AuctionType.Assets)
        {
            m_curData = StateValueParse.GetAssetData((int)agu.m_id);
            // The score text is looked up by both the id and the serial index, so two copies of
            // the same asset can show different values.
            m_Integral.text = ParXmlLanguage.LangList[160] + "+" + StateValueParse.GetGamePointByIDIndex((int)agu.m_id, (int)agu.m_index);
            m_Number.text = "NO:" + GetNumber(agu);
            m_Im.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_curData.m_Icon);
            m_txtName.text = m_curData.m_Name;
            // Writes the resolved name back onto the entry, so later readers of agu.name see it.
            agu.name = m_curData.m_Name;
            // Index 1 gets the first sprite and an index equal to the total amount gets the other.
            // When the amount is 1, index 1 takes the first branch.
            if (agu.m_index == 1)
            {
                m_Set.enabled = true;
                m_Set.overrideSprite = Resources.Load("创", typeof(Sprite)) as Sprite;
            }
            else if (agu.m_index == StateValueParse.GetAmountByID((int)agu.m_id))
            {
                m_Set.enabled = true;
                m_Set.overrideSprite = Resources.Load("绝", typeof(Sprite)) as Sprite;
            }
            else
            {
                m_Set.enabled = false;
            }
        }
        else
        {
            // The goods branch leaves m_Number, m_Integral and m_Set as an earlier call left them.
            m_curGoodsData = StateValueParse.GetGoodsDataByID((int)agu.m_id);
            m_Im.overrideSprite = Resources.Load(m_curGoodsData.auction_Icon, typeof(Sprite)) as Sprite;
            m_txtName.text = m_curGoodsData.name;
        }
    }

    public string GetNumber(AuctionGoodsUint agu)
    {
        string str = string.Empty;
        uint id = agu.m_id;
        // Index 7 with an amount of 500 gives "0007/500"; indexes above 9999 print all their
        // digits.
        str += agu.m_index.ToString("0000");
        str += "/" + StateValueParse.GetAmountByID((int)id);
        return str;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
