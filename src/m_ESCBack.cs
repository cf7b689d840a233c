/*
 * Returns to the main panel through PanelManage.BackMain, either on Escape or from EscBack, but
 * only while SliderControl reports the Main layer.
 */
using UnityEngine;

public class m_ESCBack : MonoBehaviour
{
	PanelManage m_PanelManager;

	// Use this for initialization
	void Start()
	{
		m_PanelManager = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();

	}

	void Update()
	{
		if (SliderControl.m_UIPL == UIPanelLayer.Main)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				m_PanelManager.BackMain();
			}
		}

	}
	public void EscBack()
	{
		if (SliderControl.m_UIPL == UIPanelLayer.Main)
		{
			m_PanelManager.BackMain();
		}
	}
}
