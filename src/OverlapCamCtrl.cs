using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OverlapCamCtrl : MonoBehaviour
{
    public GameObject m_Line_Acet;
    public GameObject m_Line_Gold;

    // Use this for initialization
    void Start()
    {
        int height = Screen.height;
        int width = Screen.width;
        // Keeps the half-width fixed at 2.8125 world units: 1080x1920 gives 1920*2.8125/1080 = 5.
        float size = height * 2.8125f / width;
        GetComponent<Camera>().orthographicSize = size;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
