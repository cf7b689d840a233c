/*
 * Spawns a text popup for gained points. The static handler finds the UIEvent on the event's
 * GameObject and has it instantiate m_Prefabs as a child.
 */
using UnityEngine;

public class UIEvent : MonoBehaviour
{
    //获取积分播放动画
    public GameObject m_Prefabs;
    void Start ()
    {

	}

	void Update ()
    {
        
	}
    //积分/收益
    public static void Integral_UI_Dis(GameState gs)
    {
        GameObject obj = (GameObject)gs.GetInflu();
        obj.GetComponent<UIEvent>().InitIntegralPrefabs(gs.EventCode);
    }
    //获取物品提示显示
    public void InitIntegralPrefabs(int num)
    {
        GameObject obj = GameObject.Instantiate(m_Prefabs, transform);
        obj.GetComponent<UnityEngine.UI.Text>().text = ParXmlLanguage.LangList [39] + "+" + num;
        // Moving the popup to the last sibling draws it above the other children.
        obj.GetComponent<RectTransform>().SetAsLastSibling();
    }
}
