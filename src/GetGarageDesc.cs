/*
 * Writes the description of garage m_GarageIndex into m_Desc once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetGarageDesc : MonoBehaviour {
    public Text m_Desc;

    //车库号
    public int m_GarageIndex;

    private void Start() {
        m_Desc.text = StateValueParse.GetGarageDesc(m_GarageIndex);
    }

    private void Update() { }
}
