using UnityEngine;

/// <summary>
/// The gold coin drop effect shown when a garage reward is collected.
/// </summary>
public class GoldPsMove : MonoBehaviour
{
    public ParticleSystem m_PS;

    /// <summary>
    /// Shows the effect object and starts the coin particles from the beginning.
    /// </summary>
    public void Play()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        if (m_PS == null)
        {
            m_PS = GetComponent<ParticleSystem>();
        }
        if (m_PS != null)
        {
            m_PS.Stop();
            m_PS.Play();
        }
    }
}
