/*
 * Shows the icon and name of asset m_curIndex, reloading both every frame so that a new index set
 * by GarageManage.GetRewardSuccess appears on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndImage : MonoBehaviour {
    public int m_curIndex;
    public Text m_curText;
    public Image m_BgImage;

    private void Start() { }

    private void Update() {
        m_BgImage.overrideSprite =
            Resources.Load(StateValueParse.GetAssetData(m_curIndex).m_smallicon, typeof(Sprite)) as Sprite;
        m_curText.text = StateValueParse.GetAssetData(m_curIndex).m_Name;
    }
}
