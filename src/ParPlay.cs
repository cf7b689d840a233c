using UnityEngine;

/// <summary>
/// Exposes the particle system play call as a single method for UI or animation events.
/// </summary>
public class ParPlay : MonoBehaviour {
    public ParticleSystem m_PS;

    // Use this for initialization
    void Start () {
		
	}
    public void PlayPS()
    {
        m_PS.Play();
    }
	// Update is called once per frame
	void Update () {
		
	}
}
