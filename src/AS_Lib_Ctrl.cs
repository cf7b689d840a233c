/*
 * Whenever the object is enabled, and on each TankCardPlay call, this stops m_AS_Gold and then
 * plays m_AS.
 */
using UnityEngine;

public class AS_Lib_Ctrl : MonoBehaviour
{
    public AudioSource m_AS;
    public AudioSource m_AS_Gold;
	void Start ()
    {

	}
    private void OnEnable()
    {
        TankCardPlay();
    }
    public void TankCardPlay()
    {
        m_AS_Gold.Stop();
        m_AS.Play();
    }
    void Update ()
    {

	}
}
