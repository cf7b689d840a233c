using UnityEngine;

public class TGAudioCtrl : MonoBehaviour {
	public AudioSource m_OnePlay_AS;
	public AudioClip[] m_Once_Clip;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// index must be within m_Once_Clip; it replaces whatever clip was playing.
	/// </summary>
	public void ClickPlay(int index)
	{
		m_OnePlay_AS.clip = m_Once_Clip [index];
		m_OnePlay_AS.Play ();
	}

	// Update is called once per frame
	void Update () {
		
	}
}
