/*
 * Plays the car's on-screen sequences for leaving the garage, coming back with a reward reveal,
 * and driving onto and off the road, all keyed on m_curState. Other components write m_curState,
 * LateUpdate acts on it each frame, and DOTween OnComplete callbacks move it forward later. Every
 * callback first checks that the state is still the one its sequence set. A reset, a disable or a
 * claimed reward changes the state, and the rest of that chain then does nothing. Sound goes
 * through KRAudioCtrl, and a claimed reward is passed to KRManage through GetReward.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using OurGame.GlobalVariable;


/// <summary>
/// State machine driven from LateUpdate: one-shot states (OUT_LIBRAYR, BACK_LIBRARY,
/// RUN_IN_ROAD, RUN_OUT_ROAD) start tweens and immediately move to a waiting state so the tweens
/// are created only once, while steady states (RUN_ROAD, STATIC_IN_LIBRARY, WAIT_TAP) reapply their
/// look every frame.
/// </summary>
public class CarControl : MonoBehaviour {

    public CarState m_curState;
    /// <summary>
    /// x is the lower and y the upper bound of the random duration that Start picks into
    /// m_curMaxTime_Road.
    /// </summary>
    public Vector2 m_MaxTime_Random_Road;

    public float m_RunTime;

    public Animator[] m_BodyAnim;

    public Transform m_Body;
    public GameObject[] m_RunOpenObj;
    public GameObject[] m_Run2Static_Open;

    public Transform m_KR_Camera;
    public GameObject m_Base_Light;
    public GameObject m_Frame;

    public GameObject m_EndWin;


    public KRManage m_KRM;
    public KRAudioCtrl m_KR_AC;

    public ParticleSystem m_Somke_PS;

    float m_curTime_Road;
    float m_curMaxTime_Road;

    private void Start()
    {

        m_curTime_Road = 0;
        // The float overload of Random.Range includes both bounds, so (5, 10) gives any value from
        // 5 to 10.
        m_curMaxTime_Road =  Random.Range(m_MaxTime_Random_Road.x, m_MaxTime_Random_Road.y);
    }
    /// <summary>
    /// Returns the car to its idle garage look, so the next enable starts in STATIC_IN_LIBRARY with
    /// x at 0 and y and z kept. Pending tween callbacks then find a state they do not expect and
    /// stop their chains.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < m_BodyAnim.Length; i++)
        {
            m_BodyAnim[i].enabled = false;
        }
        for (int i = 0; i < m_RunOpenObj.Length; i++)
        {
            m_RunOpenObj[i].SetActive(false);
        }
        m_Frame.SetActive(false);

        m_curState = CarState.STATIC_IN_LIBRARY;
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Does the same reset as OnDisable while the object stays active; on the next LateUpdate the
    /// STATIC_IN_LIBRARY branch reapplies the idle look.
    /// </summary>
    public void ResetCurUpdate()
    {
        for (int i = 0; i < m_BodyAnim.Length; i++)
        {
            m_BodyAnim[i].enabled = false;
        }
        for (int i = 0; i < m_RunOpenObj.Length; i++)
        {
            m_RunOpenObj[i].SetActive(false);
        }
        m_Frame.SetActive(false);
        m_curState = CarState.STATIC_IN_LIBRARY;
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Steady road loop: each frame it forces the centred, untilted pose and keeps the lights,
        // body animators, smoke and sound running. The activeSelf and isPlaying checks avoid
        // restarting things that are already on.
        if (m_curState == CarState.RUN_ROAD)
        {
            if (m_Frame.activeSelf)
            {
                m_Frame.SetActive(false);
            }
            if (!m_Somke_PS.isPlaying)
            {
                m_Somke_PS.Play();
            }

            // Calling this every frame is harmless because PlayBg only starts sources that are not
            // already playing.
            m_KR_AC.PlayBg();
            for (int i = 0; i < m_RunOpenObj.Length; i++)
            {
                m_RunOpenObj[i].SetActive(true);
            }
            for (int i = 0; i < m_BodyAnim.Length; i++)
            {
                m_BodyAnim[i].enabled = true;
            }
            if (transform.localPosition.x != 0)
            {
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            }
            if (m_KR_Camera.localPosition.x != 0)
            {
                m_KR_Camera.localPosition = new Vector3(0, m_KR_Camera.localPosition.y, m_KR_Camera.localPosition.z);
            }
            if (m_Body.localRotation != Quaternion.identity)
            {
                m_Body.localRotation = Quaternion.identity;
            }



        }
        else if (m_curState == CarState.STATIC_IN_LIBRARY)
        {
            if (m_Somke_PS.isPlaying)
            {
                m_Somke_PS.Stop();
            }
            // Also called every frame; KRAudioCtrl's own m_bStartStop flag keeps the one-second
            // fade from restarting each time.
            m_KR_AC.StopBg();
            for (int i = 0; i < m_BodyAnim.Length; i++)
            {
                m_BodyAnim[i].enabled = false;
            }
            for (int i = 0; i < m_RunOpenObj.Length; i++)
            {
                m_RunOpenObj[i].SetActive(false);
            }
            m_Frame.SetActive(false);
            // The camera keeps its Y and Z here, like the other resets.
            m_KR_Camera.localPosition = new Vector3(0, m_KR_Camera.localPosition.y, m_KR_Camera.localPosition.z);
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            transform.localRotation = Quaternion.identity;
            m_Body.localRotation = Quaternion.identity;
        }
        else if (m_curState == CarState.OUT_LIBRAYR)
        {
            // One-shot exit sequence: smoke, start sound, background sound and the LightShock
            // light animation begin at once. After 0.5 s the lights switch to WhiteLightShock and
            // the car drives out.
            if (!m_Somke_PS.isPlaying)
            {
                m_Somke_PS.Play();
            }
            // Leaves OUT_LIBRAYR on the first frame so the sounds and tweens below are started
            // only once.
            m_curState = CarState.WAIT_ANIMATOR;

            m_KR_AC.PlayStart();
            m_KR_AC.PlayBg();
            m_Frame.SetActive(false);

            for (int i = 0; i < m_Run2Static_Open.Length; i++)
            {
                m_Run2Static_Open[i].SetActive(true);
            }

            for (int i = 0; i < m_RunOpenObj.Length; i++)
            {
                m_RunOpenObj[i].SetActive(true);
                // Only some of the light objects carry an Animator, so the others are just
                // switched on.
                if (m_RunOpenObj[i].GetComponent<Animator>() != null)
                {
                    m_RunOpenObj[i].GetComponent<Animator>().Play("LightShock");
                }
            }

            // When the scale is already one, a scale tween to Vector3.one changes nothing visible
            // and works only as a 0.5 s timer for its OnComplete.
            transform.DOScale(Vector3.one, 0.5f).
                OnComplete(() =>
                    {
                        if (m_curState == CarState.WAIT_ANIMATOR)
                        {
                            for (int i = 0; i < m_RunOpenObj.Length; i++)
                            {
                                if (m_RunOpenObj[i].GetComponent<Animator>() != null)
                                {
                                    m_RunOpenObj[i].GetComponent<Animator>().Play("WhiteLightShock");
                                }

                            }
                            for (int i = 0; i < m_Run2Static_Open.Length; i++)
                            {
                                m_Run2Static_Open[i].SetActive(false);
                            }
                            // Camera and car both use InCirc over 3 s, so they start slowly and
                            // speed up together; the camera moves to x 4.9 and the car to x 16.
                            m_KR_Camera.DOLocalMoveX(4.9f, 3).SetEase(Ease.InCirc);
                            transform.DOLocalMoveX(16f, 3).
                                SetEase(Ease.InCirc).
                                OnComplete(() =>
                                    {
                                        // The check stops a late callback from overwriting a state
                                        // set by a reset or a disable during the 3 s drive.
                                        if (m_curState == CarState.WAIT_ANIMATOR)
                                        {
                                            m_curState = CarState.MID_MASK_BASE;
                                        }
                                    });
                            for (int i = 0; i < m_BodyAnim.Length; i++)
                            {
                                m_BodyAnim[i].enabled = true;
                            }
                        }
                    });

        }
        else if (m_curState == CarState.BACK_LIBRARY)
        { 
            // One-shot return sequence: the car starts at x -17 with the camera at x -3.8 and both
            // slide to 0 in 3.5 s. The body then tilts and settles, the lights flash, and the
            // frame appears in WAIT_TAP at about 6.3 s.
            m_KR_AC.PlayBg();
            m_Frame.SetActive(false);
            for (int i = 0; i < m_BodyAnim.Length; i++)
            {
                m_BodyAnim[i].enabled = true;
            }

            transform.localPosition = new Vector3(-17, transform.localPosition.y, transform.localPosition.z);
            m_KR_Camera.localPosition = new Vector3(-3.8f, m_KR_Camera.localPosition.y, m_KR_Camera.localPosition.z);
            // ANIM1 is set before any tween starts, so this block runs only once and every nested
            // callback can check that the sequence is still current.
            m_curState = CarState.ANIM1;
            transform.DOLocalMoveX(0, 3.5f);
            m_KR_Camera.DOLocalMoveX(0, 3.5f);
            // A 2 s timer; at 2 s the Run2Static objects appear, while the slide is still running.
            transform.DOScale(Vector3.one, 2).
                OnComplete(() =>
                    {
                        if (m_curState == CarState.ANIM1)
                        {
                            for (int i = 0; i < m_Run2Static_Open.Length; i++)
                            {
                                m_Run2Static_Open[i].SetActive(true);
                            }
                        }
                    });
            for (int i = 0; i < m_RunOpenObj.Length; i++)
            {
                m_RunOpenObj[i].SetActive(true);
            }
            // Timeline: after a 2 s delay the body tilts to -3 degrees on z by 2.75 s and
            // straightens by 3.5 s, which is when the slide ends. It then rebounds to 1.5 degrees
            // and back by 4.1 s.
            m_Body.DOLocalRotate(new Vector3(0, 0, -3f), 0.75f).SetDelay(2).
                OnComplete(() =>
                    {
                        if (m_curState == CarState.ANIM1)
                        {
                            // The background sound starts its 1 s fade at 2.75 s, as the car
                            // settles.
                            m_KR_AC.StopBg();

                            m_Body.DOLocalRotate(new Vector3(0, 0, 0), 0.75f).
                                OnComplete(() =>
                                    {
                                        if (m_curState == CarState.ANIM1)
                                        {
                                            for (int i = 0; i < m_BodyAnim.Length; i++)
                                            {
                                                m_BodyAnim[i].enabled = false;
                                            }
                                            m_Body.DOLocalRotate(new Vector3(0, 0, 1.5f), 0.3f).
                                                OnComplete(() =>
                                                    {
                                                        if (m_curState == CarState.ANIM1)
                                                        {
                                                            m_Body.DOLocalRotate(new Vector3(0, 0, 0), 0.3f);
                                                        }
                                                    });
                                            // 0.5 s timer, fired at 4.0 s: hides the Run2Static
                                            // objects and disables the light Animators. The rotate
                                            // that follows ends at 4.5 s and starts LightShock
                                            // again.
                                            transform.DOScale(Vector3.one, 0.5f).
                                                OnComplete(() =>
                                                    {
                                                        if (m_curState == CarState.ANIM1)
                                                        {

                                                            for (int i = 0; i < m_Run2Static_Open.Length; i++)
                                                            {
                                                                m_Run2Static_Open[i].SetActive(false);
                                                            }
                                                            for (int i = 0; i < m_RunOpenObj.Length; i++)
                                                            {
                                                                if (m_RunOpenObj[i].GetComponent<Animator>() != null)
                                                                {
                                                                    m_RunOpenObj[i].GetComponent<Animator>().enabled = false;
                                                                }
                                                            }

                                                            m_Body.DOLocalRotate(Vector3.zero, 0.5f).
                                                                OnComplete(() =>
                                                                    {
                                                                        if (m_curState == CarState.ANIM1)
                                                                        {
                                                                            for (int i = 0; i < m_RunOpenObj.Length; i++)
                                                                            {
                                                                                if (m_RunOpenObj[i].GetComponent<Animator>() != null)
                                                                                {
                                                                                    m_RunOpenObj[i].GetComponent<Animator>().enabled = true;
                                                                                    m_RunOpenObj[i].GetComponent<Animator>().Play("LightShock");
                                                                                }
                                                                            }
                                                                        }
                                                                    });
                                                            // 0.8 s timer on the body, fired at 4.8 s: plays
                                                            // WhiteLightShock and hides the lights. A 1 s timer
                                                            // then shows the base light and plays clip 1 at 5.8
                                                            // s, and a final 0.5 s timer moves to WAIT_TAP at
                                                            // 6.3 s.
                                                            m_Body.DOScale(Vector3.one, 0.8f).
                                                                OnComplete(() =>
                                                                    {
                                                                        if (m_curState == CarState.ANIM1)
                                                                        {
                                                                            for (int i = 0; i < m_RunOpenObj.Length; i++)
                                                                            {
                                                                                if (m_RunOpenObj[i].GetComponent<Animator>() != null)
                                                                                {
                                                                                    m_RunOpenObj[i].GetComponent<Animator>().Play("WhiteLightShock");
                                                                                }
                                                                                m_RunOpenObj[i].SetActive(false);
                                                                            }
                                                                            transform.DOScale(Vector3.one, 1).
                                                                                OnComplete(() =>
                                                                                    {
                                                                                        if (m_curState == CarState.ANIM1)
                                                                                        {
                                                                                            m_Base_Light.SetActive(true);

                                                                                            m_KR_AC.PlayClip(1);
                                                                                            m_Body.DOScale(Vector3.one, 0.5f).
                                                                                                OnComplete(() =>
                                                                                                    {
                                                                                                        if (m_curState == CarState.ANIM1)
                                                                                                        {
                                                                                                            m_Frame.SetActive(true);
                                                                                                            m_curState = CarState.WAIT_TAP;
                                                                                                        }
                                                                                                    });
                                                                                        }
                                                                                    });
                                                                        }
                                                                    });
                                                        }
                                                    });
                                        }
                                    });
                        }
                    });
        }
        else if (m_curState == CarState.RUN_IN_ROAD)
        {
            if (m_Frame.activeSelf)
            {
                m_Frame.SetActive(false);
            }
            if (!m_Somke_PS.isPlaying)
            {
                m_Somke_PS.Play();
            }

            m_KR_AC.PlayBg();
            for (int i = 0; i < m_RunOpenObj.Length; i++)
            {
                m_RunOpenObj[i].SetActive(true);
            }
            transform.localPosition = new Vector3(-13, transform.localPosition.y, transform.localPosition.z);
            // ANIM2 keeps the block from running again and marks the tween as current for its
            // OnComplete check.
            m_curState = CarState.ANIM2;
            transform.DOLocalMoveX(0, 3.5f).SetEase(Ease.Linear).
                OnComplete(() =>
                    {
                        if (m_curState == CarState.ANIM2)
                        {
                            m_curState = CarState.RUN_ROAD;
                        }
                    });
        }
        else if (m_curState == CarState.RUN_OUT_ROAD)
        {
            if (m_Frame.activeSelf)
            {
                m_Frame.SetActive(false);
            }
            if (!m_Somke_PS.isPlaying)
            {
                m_Somke_PS.Play();
            }
            m_KR_AC.PlayBg();
            m_curState = CarState.ANIM3;
            transform.DOLocalMoveX(13, 3).SetEase(Ease.Linear).
                OnComplete(() =>
                    {
                        if (m_curState == CarState.ANIM3)
                        {
                            m_curState = CarState.MID_MASK_RUINS;
                        }
                    });
        }
        else if (m_curState == CarState.MID_MASK_BASE)
        {
            // Pins the camera to a fixed local position each frame while the state holds after the
            // garage exit.
            m_KR_Camera.localPosition = new Vector3(0, -2, -30);
        }
        else if (m_curState == CarState.WAIT_TAP)
        {
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
            transform.localRotation = Quaternion.identity;
            m_KR_Camera.localPosition = new Vector3(0, m_KR_Camera.localPosition.y, m_KR_Camera.localPosition.z);
            if (m_Somke_PS.isPlaying)
            {
                m_Somke_PS.Stop();
            }
            m_Frame.SetActive(true);
            m_KR_AC.StopBg();
            // When HangUp.m_isHandUp is set, the reward is claimed on the first WAIT_TAP frame
            // with no tap.
            if (HangUp.m_isHandUp)
            {
                GetReward();
            }
        }
        else if (m_curState == CarState.MID_MASK_RUINS)
        {
            // Holds the car at x -17 each frame, the same x from which BACK_LIBRARY starts its
            // slide.
            transform.localPosition = new Vector3(-17, transform.localPosition.y, transform.localPosition.z);

        }
        else
        {

        }
    }

    /// <summary>
    /// Acts only in WAIT_TAP, so a second tap or a call from LateUpdate cannot claim twice. The
    /// state changes before KRManage.GetReward runs, so the idle look returns on the next frame.
    /// </summary>
    public void GetReward()
    {
        if (m_curState == CarState.WAIT_TAP)
        {
            m_curState = CarState.STATIC_IN_LIBRARY;
            m_KRM.GetReward();
            m_Frame.SetActive(false);
            m_Base_Light.SetActive(false);
        }
    }

    public void WaitMsgOutGetreward()
    {

        // Needs an Animator on m_EndWin, since GetComponent's result is used without a check.
        m_EndWin.GetComponent<Animator>().Play("CarShock");
    }
}
