/*
 * Shows an auction entry's icon and name by ID. Assets come from the asset table with an icon from
 * the asset bundle; anything else comes from the goods table, with a sprite loaded by path through
 * Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using TankClient;

public class SetItemDetail : MonoBehaviour
{
    public AuctionType m_AT;
    public Image m_curIm;
    public Text m_TxtName;
    public void Init(int id)
    {
        if (m_AT==AuctionType.Assets)
        {
            m_curIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(StateValueParse.GetAssetData(id).m_Icon);
            m_TxtName.text = StateValueParse.GetAssetData(id).m_Name;
        }
        else
        {
            m_curIm.overrideSprite = (Sprite)Resources.Load(StateValueParse.GetGoodsDataByID(id).sprite,typeof(Sprite));
            m_TxtName.text = StateValueParse.GetGoodsDataByID(id).name;
        }
    }
}
