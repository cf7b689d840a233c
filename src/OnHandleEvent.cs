using UnityEngine;

public class OnHandleEvent : MonoBehaviour
{
    public AssembleTank m_click;
    public AudioSource AS;

    /// <summary>
    /// Looked up in Awake so the AudioSource is in place before any Start or UI callback calls
    /// PlayAudio.
    /// </summary>
    void Awake()
    {
        AS = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void PlayAudio()
    {
        // Objects without an AudioSource leave AS null, and PlayAudio then does nothing.
        if (AS != null) 
        {
            AS.Play();
        }
    }

    public void Close() 
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
