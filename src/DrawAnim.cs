/*
 * Animates a reward box that opens after repeated presses, mirroring
 * StartDrawReward.m_curDrawState[m_curID] the same way: Update calls SetState whenever the shared
 * value differs from m_rewardState. In state 1, each press grows the box, raises the animator's
 * Press flag and increments m_curAnimState, which is passed to the animator as AnimState. Each
 * release clears Press and plays a squash-and-stretch scale sequence. In state 0, a release gives
 * a small bounce, pops the hint text and plays sound clip 0.
 */
using DG.Tweening;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawAnim : MonoBehaviour
{
    public Animator m_DrawAnim;
    public StartDrawReward m_SDR;
    public LeanSelectable m_Selectable;
    public int m_curID;
    public int m_rewardState;
    public int m_curAnimState;
    public Animator m_TxtAnim;
    public bool m_Press;
    public GameObject m_PokeObj;
    public GameObject m_ParticleObj;
    public DR_AudioCtrl m_AudioCtrl;
    // Use this for initialization
    void Start()
    {
        m_Selectable = GetComponent<LeanSelectable>();
    }

    void OnEnable()
    {
        m_Selectable = GetComponent<LeanSelectable>();
        ResetState();
        SetState(m_SDR.m_curDrawState[m_curID]);
    }
    // 点击下
    public void FingerPressDown()
    {
        if (m_rewardState == 1)
        {
            transform.DOScale(new Vector3(1.15f, 1.2f, 1f), 0.2f);
            m_Press = true;
            m_curAnimState++;
            m_DrawAnim.SetInteger("AnimState", m_curAnimState);
            m_DrawAnim.SetBool("Press", m_Press);
            m_AudioCtrl.PlayAC(1);
            // The draw request goes out only when the counter equals exactly 6. Presses 1 to 5
            // only advance the animation, and the sixth press sends SendLottery(m_curID). A
            // seventh or later press while still in state 1 increments the counter again without
            // sending anything more.
            if (m_curAnimState == 6)
            {
                m_SDR.SendLottery(m_curID);
            }
        }
    }

    public void FingerPressUp()
    {
        // 未抽奖
        if (m_rewardState == 1)
        {
            // The chained tweens first undo the press scale of (1.15, 1.2), returning to 1 over
            // 0.1 s. They then squash to (1, 0.7) over 0.1 s, stretch to (1, 1.1) over 0.1 s, and
            // settle through y 0.9 and y 1 over 0.15 s each, about 0.6 s in all.
            transform.DOScale(Vector3.one, 0.1f).OnComplete(() =>
            {
                transform.DOScale(new Vector3(1f, 0.7f, 1f), 0.1f).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(1f, 1.1f, 1f), 0.1f).OnComplete(() =>
                    {
                        transform.DOScaleY(0.9f, 0.15f).OnComplete(() =>
                        {
                            transform.DOScaleY(1f, 0.15f);
                        });
                    });
                });
            });
            m_Press = false;
            m_DrawAnim.SetInteger("AnimState", m_curAnimState);
            m_DrawAnim.SetBool("Press", m_Press);
        }
        // 未达到条件
        else if (m_rewardState == 0)
        {
            transform.DOScale(Vector3.one * 1.05f, 0.1f).OnComplete(() =>
            {
                transform.DOScale(Vector3.one, 0.1f);
            });
            m_TxtAnim.Play("TextPop");
            m_AudioCtrl.PlayAC(0);
        }
        // 已抽奖
        else if (m_rewardState == 2)
        {

        }
    }

    public void ResetState()
    {
        m_DrawAnim.Play("Static");
        m_curAnimState = 0;
        m_DrawAnim.SetInteger("AnimState", m_curAnimState);
        m_PokeObj.SetActive(true);
        m_Press = false;
        m_ParticleObj.SetActive(true);
    }

    /// <summary>
    /// Unlike ResetState, state 0 hides both m_PokeObj and m_ParticleObj, so only boxes that can be
    /// drawn show the poke hint and particles. The stored m_rewardState is updated last, after the
    /// visual branch has run.
    /// </summary>
    public void SetState(int state)
    {
        if (state == 0)
        {           
            m_DrawAnim.Play("Static");
            m_curAnimState = 0;
            m_DrawAnim.SetInteger("AnimState", m_curAnimState);
            m_Press = false;
            m_PokeObj.SetActive(false);
            m_ParticleObj.SetActive(false);
        }
        else if(state==1)
        {
            ResetState();            
        }
        else if (state == 2)
        {       
            SetDie();            
        }
        m_rewardState = state;
    }

    public void SetDie()
    {
        m_ParticleObj.SetActive(false);
        m_DrawAnim.Play("Die");
        m_curAnimState = 0;
        m_DrawAnim.SetInteger("AnimState", m_curAnimState);
        m_Press = false;
        m_PokeObj.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (m_rewardState != m_SDR.m_curDrawState[m_curID])
        {
            SetState(m_SDR.m_curDrawState[m_curID]);
        }
    }
}
