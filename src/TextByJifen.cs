/*
 * Shows the player's game points with a jumping-number effect. OnEnable sets the starting value,
 * and Update animates from the old value to the new one whenever PeopleData's points change.
 */
using UnityEngine;
using DotNetXmlClient;
using UnityEngine.SceneManagement;

public class TextByJifen : MonoBehaviour
{
	public JumpingNumberTextComponent m_text;
	public uint m_curJifen;
	public uint m_preJifen;

	void Start ()
	{
	
	}

	public void OnEnable()
	{
		m_text = GetComponent<JumpingNumberTextComponent> ();
		m_curJifen = PeopleData.GetInstance().m_Attribute.m_dwGamePoint;
		m_text.InitChange((int)m_curJifen);
	}

	void Update ()
	{
		if(m_curJifen != PeopleData.GetInstance ().m_Attribute.m_dwGamePoint)
		{
			m_preJifen = m_curJifen;
			m_curJifen = PeopleData.GetInstance ().m_Attribute.m_dwGamePoint;
			m_text.Change((int)m_preJifen,(int)m_curJifen);
		}
	}
}
