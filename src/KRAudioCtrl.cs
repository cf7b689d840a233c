/*
 * Central sound control for the garage screen. m_bStaticVolume is a static master switch. When it
 * is false, every play call does nothing and all five sources sit at volume 0.
 */
using UnityEngine;
using DG.Tweening;

public class KRAudioCtrl : MonoBehaviour
{

    public AudioSource m_BgmAS;
    public AudioSource m_RunAS;

    public AudioSource m_ClickAS;
    public AudioSource m_Start_AS;
    public AudioSource m_Play_AS;


    public AudioClip[] m_Click_Clip;
    public AudioClip[] m_Play_Clip;

    public static bool m_bStaticVolume = true;
    public bool m_bStartStop;

    public Animator m_Anim;

    // Use this for initialization
    void Start()
    {
        // Start resets the static switch to on, even though it is shared across instances.
        m_bStaticVolume = true;
        m_bStartStop = false;
    }

    public void ClickCtrlAudio()
    {
        if (m_bStaticVolume)
        {
            CloseAllAudioSource();
            m_Anim.enabled = false;
            m_bStaticVolume = false;
        }
        else
        {
            OpenAllAudioSource();
            m_Anim.enabled = true;
            m_bStaticVolume = true;
        }
    }

    public void CloseAllAudioSource()
    {
        m_BgmAS.volume = 0;
        m_RunAS.volume = 0;
        m_ClickAS.volume = 0;
        m_Start_AS.volume = 0;
        m_Play_AS.volume = 0;
    }
    public void OpenAllAudioSource()
    {
        m_BgmAS.volume = 1;
        m_RunAS.volume = 1;
        m_ClickAS.volume = 1;
        m_Start_AS.volume = 1;
        m_Play_AS.volume = 1;
    }

    /// <summary>
    /// The volume is set back to 1 only when a source is started, which undoes the 0 left by
    /// StopBg's fade.
    /// </summary>
    public void PlayBg()
    {
        if (m_bStaticVolume)
        {
            if (!m_BgmAS.isPlaying)
            {
                m_BgmAS.Play();
                m_BgmAS.volume = 1;
            }
            if (!m_RunAS.isPlaying)
            {
                m_RunAS.Play();
                m_RunAS.volume = 1;
            }
        }
    }
    /// <summary>
    /// m_bStartStop blocks a new fade while one is running, since StopBg is called every frame in
    /// some car states. The first of the two fades to finish clears the flag.
    /// </summary>
    public void StopBg()
    {
        if (m_bStaticVolume)
        {
            if (!m_bStartStop && (m_BgmAS.isPlaying || m_RunAS.isPlaying))
            {
                m_bStartStop = true;
                if (m_BgmAS.isPlaying)
                {
                    m_BgmAS.DOFade(0, 1).
                        OnComplete(() =>
                            {
                                m_BgmAS.Stop();
                                m_bStartStop = false;
                            });
                }
                if (m_RunAS.isPlaying)
                {
                    m_RunAS.DOFade(0, 1).
                        OnComplete(() =>
                            {
                                m_RunAS.Stop();
                                m_bStartStop = false;
                            });
                }
            }
        }
    }

    public void ClickPlay(int index)
    {
        if (m_bStaticVolume)
        {
            m_ClickAS.clip = m_Click_Clip[index];
            m_ClickAS.Play();
        }
    }

    public void PlayStart()
    {
        if (m_bStaticVolume)
        {
            if (!m_Start_AS.isPlaying)
            {
                m_Start_AS.Play();
            }
        }
    }

    /// <summary>
    /// An index past the end is clamped to the last clip: with 5 clips, index 7 plays clip 4. A
    /// clip already playing is not interrupted.
    /// </summary>
    public void PlayClip(int index)
    {
        if (m_bStaticVolume)
        {
            if (!m_Play_AS.isPlaying)
            {
                if (index >= m_Play_Clip.Length)
                {
                    index = m_Play_Clip.Length - 1;
                }
                m_Play_AS.clip = m_Play_Clip[index];
                m_Play_AS.Play();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
