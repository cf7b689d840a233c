/*
 * Mutes or restores every AudioSource in m_AS and stops or restarts m_Anim along with it. The
 * static m_bCurVolume flag holds the current state for all instances. ClickSet flips it, calling
 * ClickClose (volume 0) and disabling the animator when sound is on, or ClickOpen (volume 1) and
 * enabling it when sound is off.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour {
    public static bool m_bCurVolume = true;

    // 全部的音乐
    public AudioSource[] m_AS;

    public Animator m_Anim;

    private void Start() {
        m_bCurVolume = true;
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    public void ClickSet() {
        if (m_bCurVolume) {
            ClickClose();
            m_Anim.enabled = false;
            m_bCurVolume = false;
        }
        else {
            ClickOpen();
            m_Anim.enabled = true;
            m_bCurVolume = true;
        }
    }

    /// <summary>
    /// 打开音乐
    /// </summary>
    public void ClickOpen() {
        for (var i = 0; i < m_AS.Length; i++) m_AS[i].volume = 1;
    }

    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void ClickClose() {
        for (var i = 0; i < m_AS.Length; i++) m_AS[i].volume = 0;
    }

    private void Update() { }
}
