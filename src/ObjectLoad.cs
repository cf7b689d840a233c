/*
 * Shows m_Obj[0] and hides m_Obj[1] under Chinese, and does the reverse under English, touching
 * only objects whose state needs to change.
 */
using UnityEngine;

public class ObjectLoad : MonoBehaviour
{
    //按语言显示或隐藏的物体
    public GameObject[] m_Obj;
    // Use this for initialization
    void Start()
    {
        // The array needs at least two entries or indexing throws; null entries are skipped.
        if (StartLanguage.GlobalLang == Language.Chinese)
        {
            if (m_Obj[0] != null && !(m_Obj[0].activeSelf))
            {
                m_Obj[0].SetActive(true);
            }
            if(m_Obj[1] != null && m_Obj[1].activeSelf)
            {
                m_Obj[1].SetActive(false);
            }
        }
        else if (StartLanguage.GlobalLang == Language.English)
        {
            if (m_Obj[0] != null && m_Obj[0].activeSelf)
            {
                m_Obj[0].SetActive(false);
            }
            if (m_Obj[1] != null && !(m_Obj[1].activeSelf))
            {
                m_Obj[1].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
