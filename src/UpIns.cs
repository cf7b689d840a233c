/*
 * Ins spawns a copy of m_prefab at m_pos's world position, and subclasses may override it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpIns : MonoBehaviour
{
	public GameObject m_prefab;
	public Transform m_pos;
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public virtual void Ins()
	{
		var obj = Instantiate (m_prefab);
		obj.transform.position = m_pos.position;
	}
}
