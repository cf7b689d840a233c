using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Restores full opacity on the listed button images, for example at the end of a pop-up animation.
/// </summary>
public class PopWinEvent : MonoBehaviour
{
    public Image[] m_ConBt;
    // Use this for initialization
    void Start()
    {

    }

    public void SetAlphaTo1()
    {
        for (int i = 0; i < m_ConBt.Length; i++)
        {
            // Sets pure white as well as alpha 1, so any earlier tint on these images is lost.
            m_ConBt[i].color = new Color(1, 1, 1, 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
