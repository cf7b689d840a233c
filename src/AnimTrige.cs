/*
 * Fires a named trigger on the assigned Animator whenever SetTriger is called.
 */
using UnityEngine;

public class AnimTrige : MonoBehaviour
{
    public Animator m_Anim;

	void Start ()
    {

	}
    public void SetTriger(string paramter)
    {
        m_Anim.SetTrigger(paramter);
    }
	void Update ()
    {

	}
}
