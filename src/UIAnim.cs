/*
 * Opens and closes m_WinPanel with DOTween scale tweens and keeps the shared SliderControl.m_UIPL
 * layer in step. Opening sets the layer to Two at once, and closing sets it back to Main only
 * after the shrink finishes. While the layer is Two, Escape closes the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIAnim : MonoBehaviour
{
    //=========工具提示框大小动画事件=================
    public RectTransform m_WinPanel;
    void Start()
	{

	}
    public void OpenByScale()
    {
        SliderControl.m_UIPL = UIPanelLayer.Two;
        m_WinPanel.gameObject.SetActive(true);
        m_WinPanel.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        m_WinPanel.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.4f);
    }
    public void CloseByScale()
    {
        // Setting full size first means the shrink always runs from 1 to 0 over 0.3 seconds.
        m_WinPanel.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_WinPanel.DOScale(new Vector3(0.0f, 0.0f, 0.0f), 0.3f)
            .OnComplete(delegate ()
            {
                m_WinPanel.gameObject.SetActive(false);
                m_WinPanel.localScale = new Vector3(0.0f, 0.0f, 0.0f);
                SliderControl.m_UIPL = UIPanelLayer.Main;
            });
    }
    void Update()
    {
        if(SliderControl.m_UIPL == UIPanelLayer.Two && Input.GetKeyDown(KeyCode.Escape))
        {
            CloseByScale();
        }
    }
}
