/*
 * Shows a fixed status label and an object while TankManage reports GarageIndex.One as building,
 * and clears both otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using DotNetXmlClient;

public class TxtTM : MonoBehaviour {
	public TankManage m_TM;
	public Text m_Txt;
	public GameObject obj;
	
	void Start () {
	
	}
	
	void Update () 
	{
		if(m_TM.m_curGarageState[(int)GarageIndex.One])
		{
			m_Txt.text = "建造中";
			obj.SetActive(true);
		}
		else
		{
			m_Txt.text = string.Empty;
			obj.SetActive(false);
		}
	}
}
