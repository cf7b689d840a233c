/*
 * Scrolls the renderer's texture offset in step with game time to give an endlessly moving
 * background, and applies the configured sorting order.
 */
using UnityEngine;

public class BgRun : MonoBehaviour
{
	public float m_BGSpeed;
	public float m_BGSpeed_Y;
	public int m_OrderInLayer;
	private Material m_Mat;
	void Start ()
	{
		m_Mat = GetComponent<Renderer> ().material;
		GetComponent<Renderer>().sortingOrder = m_OrderInLayer;
	}
	
	void Update ()
	{
		// The X offset advances at half of m_BGSpeed per second, and the Y offset at the full
		// m_BGSpeed_Y.
		m_Mat.mainTextureOffset = new Vector2 (m_BGSpeed * Time.time * 0.5f, m_BGSpeed_Y * Time.time);
	}
}
