using DG.Tweening;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.UI.Text;

public class UIDataUpdate : MonoBehaviour
{
    public float m_DataView;//数据到实际的切换继续效果

    // Start is called before the first frame update
    void Start()
    {
        // Cache the balance so Update can detect changes.
        m_DataView = PanRun.m_CurCoin;
        GetComponent<Text>().text = "ACET:" + m_DataView;
    }

    // Update is called once per frame
    void Update()
    {
        // Comparing against the cached value means the label text is rebuilt only on frames where
        // the shared balance actually changed.
        if (m_DataView != PanRun.m_CurCoin) {
            m_DataView = PanRun.m_CurCoin;
            GetComponent<Text>().text = "ACET:" + m_DataView;
        }
    }
 

}
