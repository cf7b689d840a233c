/*
 * Shows a reward tier for one of three box kinds. SetIm swaps the image's sprite and fills the
 * text from a fixed table keyed by box kind and tier.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetRewardIndex : MonoBehaviour
{
    public Image m_curIm;
    public Sprite[] m_Sprs;
    public Text m_Txt;
    /// <summary>
    /// Box kind 0, 1 or 2 read by SetIm; any other value gives empty text.
    /// </summary>
    public int m_curIndex;

    // Use this for initialization
    void Start()
    {

    }
    public void SetIm(int index)
    {
        // index serves as both the sprite slot and the tier, so m_Sprs must have more than index
        // entries. Tier 0 shows its sprite with empty text.
        m_curIm.overrideSprite = m_Sprs[index];
        m_Txt.text = GetStringByReward(m_curIndex, index);
    }
    /// <summary>
    /// Tiers run from 1 to 6, each with a fixed label. For example, index 1 with level 3 gives the
    /// third entry of the second table, and unknown combinations return an empty string.
    /// </summary>
    public string GetStringByReward(int index, int level)
    {
        string str = string.Empty;
        // 0 普通   1超级  2bm
        if (index == 0)
        {
            // 普通箱子
            if (level == 1)
                str += "88枚ACET";
            else if (level == 2)
                str += "68枚ACET";
            else if (level == 3)
                str += "28枚ACET";
            else if (level == 4)
                str += "18枚ACET";
            else if (level == 5)
                str += "8枚ACET";
            else if (level == 6)
                str += "2枚ACET";
        }
        else if (index == 1)
        {
            // 超级箱子
            if (level == 1)
                str += "光辉坦克";
            else if (level == 2)
                str += "幽灵坦克";
            else if (level == 3)
                str += "188枚ACET";
            else if (level == 4)
                str += "88枚ACET";
            else if (level == 5)
                str += "28枚ACET";
            else if (level == 6)
                str += "8枚ACET";
        }
        else if (index == 2)
        {
            // 宝马箱子
            if (level == 1)
                str += "50霸道";
            else if (level == 2)
                str += "光辉坦克";
            else if (level == 3)
                str += "幽灵坦克";
            else if (level == 4)
                str += "堡垒坦克";
            else if (level == 5)
                str += "666枚ACET";
            else if (level == 6)
                str += "88枚ACET";
        }
        return str;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
