/*
 * Provides animation-event handlers that show or hide m_Obj and start a particle emitter. Once
 * PlayParticle has started the emitter, Update counts elapsed time and stops it after four
 * seconds.
 */
using UnityEngine;

public class AnimEvent : MonoBehaviour {
	public GameObject m_Obj;
	public Animator m_Anim;
	public SpriteParticleEmitter.DynamicEmitterUI m_Par;
	private float m_curTime ;
	private bool m_Start;
	// Use this for initialization
	void Start () {
		m_curTime = 0;
	}
	
	void Update () 
	{
		if(m_Start)
		{
			m_curTime+=Time.deltaTime;
			// The timer and m_Start reset together, so the next PlayParticle starts a fresh
			// four-second run.
			if(m_curTime>4)
			{
				m_Par.Stop();
				m_curTime = 0;
				m_Start = false;
			}
		}
	}

	public void OpenEnd()
	{
		m_Obj.SetActive (true);
	}

	public void CloseEndMask()
	{
		m_Obj.SetActive (false);
	}

	public void OpenEndWin()
	{
		m_Obj.SetActive (true);
	}

	public void PlayParticle()
	{
		if(!m_Par.IsPlaying())
		{
			m_Par.Play();
			m_Start = true;
		}
	}
}
