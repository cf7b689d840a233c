/*
 * Fades an attached Text to transparent white after m_delayTime, and destroys the GameObject once
 * m_MaxTime seconds pass after Start, or when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DesByTime : MonoBehaviour {
	float m_Time;
	public float m_delayTime;
	public float m_MaxTime;
	public Image m_UpIm;
	Text m_Text;
	Image m_Image;

	void Start()
	{
		this.m_Time = 0f;
		this.m_Text = base.GetComponent<Text>();
		this.m_Image = base.GetComponent<Image>();

		if ( m_Text != null )
		{
			this.m_Text.DOColor(new Color(1,1,1,0) , m_MaxTime ).SetDelay( m_delayTime );
		}
	}

	public void ResetImageSize()
	{
	}

	void OnDisable()
	{
		Destroy (gameObject);
	}

	void OnDestroy()
	{
		Destroy (gameObject);
	}

	void Update()
	{
		this.m_Time += Time.deltaTime;

		// m_Time counts from Start and ignores m_delayTime.
		if (this.m_Time > this.m_MaxTime)
		{
			Destroy (gameObject);
		}
	}

}
