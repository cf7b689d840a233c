using UnityEngine;

public class DR_AudioCtrl : MonoBehaviour
{
    public AudioSource m_AS;
    public AudioClip[] m_AC;
	// Use this for initialization
	void Start () {
		
	}
    /// <summary>
    /// index must be within m_AC; callers use 0 for refusal, 1 for press and 2 for a draw result.
    /// </summary>
    public void PlayAC(int index)
    {
        m_AS.clip = m_AC[index];
        m_AS.Play();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
