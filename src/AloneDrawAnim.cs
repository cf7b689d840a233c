/*
 * Animates one reward box and keeps it in step with the draw state that StartDrawReward holds for
 * index m_curID in m_curDrawState, where 0 means the condition is not met, 1 means a draw is
 * possible and 2 means the draw is done. Each frame Update compares that shared value with
 * m_rewardState and calls SetState when they differ, which switches the animator clip and the
 * visibility of m_PokeObj and m_Obj. The press handlers branch on m_rewardState. In state 0 they
 * play feedback and sound clip 0. In state 1 they play the open animation and sound clip 1, then
 * schedule OpenLottery, which asks StartDrawReward to send the draw request.
 */
using DG.Tweening;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

public class AloneDrawAnim : MonoBehaviour
{
    public Animator m_DrawAnim;
    public StartDrawReward m_SDR;
    public LeanSelectable m_Selectable;
    public int m_curID;
    public int m_rewardState;
    public Animator m_TxtAnim;
    public GameObject m_PokeObj;
    public DR_AudioCtrl m_AudioCtrl;
    public Image m_IM;
    public GameObject m_Obj;
    // Use this for initialization
    void Start()
    {
        m_Selectable = GetComponent<LeanSelectable>();
    }

    void OnEnable()
    {
        m_Selectable = GetComponent<LeanSelectable>();
        ResetState();
        // ResetState runs before the shared state is applied, so the animator starts from its
        // Static clip with AnimState 0. m_curID indexes the three-entry m_curDrawState array, so
        // it must be 0, 1 or 2.
        SetState(m_SDR.m_curDrawState[m_curID]);
    }
    // 点击下
    public void FingerPressDown()
    {
        if (m_rewardState == 0)
        {
            m_DrawAnim.Play("BoxClick");
            // Flashes m_IM to opaque white over 0.15 s and then fades it back to transparent over
            // another 0.15 s, so each flash lasts 0.3 s.
            m_IM.DOColor(new Color32(255, 255, 255, 255), 0.15f).OnComplete(() =>
            {
                m_IM.DOColor(new Color32(255, 255, 255, 0), 0.15f);
            });
        }
        else if (m_rewardState == 1)
        {
            m_DrawAnim.SetInteger("AnimState", m_rewardState);
            m_DrawAnim.SetTrigger("Click");
            m_IM.DOColor(new Color32(255, 255, 255, 255), 0.15f).OnComplete(() =>
            {
                m_IM.DOColor(new Color32(255, 255, 255, 0), 0.15f);
            });
            m_AudioCtrl.PlayAC(1);
        }
        else if (m_rewardState == 2)
        {

        }
    }

    public void OpenLottery()
    {
        // m_rewardState becomes 2 before any reply arrives. Update still re-applies whatever
        // m_curDrawState holds, so the box only settles in state 2 once the server result writes 2
        // into the shared array.
        m_rewardState = 2;
        m_SDR.SendLottery(m_curID);
    }

    public void FingerPressUp()
    {
        // 未抽奖
        if (m_rewardState == 1)
        {
            if (!IsInvoking("OpenLottery"))
            {
                // The draw request is sent 2.3 seconds after release so the open animation can
                // play first; a tap while it is pending schedules no second one.
                Invoke("OpenLottery", 2.3f);
            }
        }
        // 未达到条件
        else if (m_rewardState == 0)
        {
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
        m_rewardState = 0;
        m_DrawAnim.SetInteger("AnimState", m_rewardState);
        m_PokeObj.SetActive(true);
    }
    /// <summary>
    /// State 0 plays BoxInit and hides m_PokeObj, state 1 resets to Static with m_PokeObj shown,
    /// and state 2 plays BoxDie. Any other value changes no visuals but is still stored in
    /// m_rewardState.
    /// </summary>
    public void SetState(int state)
    {
        if (state == 0)
        {
            if (m_Obj != null)
            {
                m_Obj.SetActive(true);
            }
            m_DrawAnim.Play("BoxInit");
            m_rewardState = 0;
            m_DrawAnim.SetInteger("AnimState", m_rewardState);
            m_PokeObj.SetActive(false);
        }
        else if (state == 1)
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
        if (m_Obj != null)
        {
            m_Obj.SetActive(false);
        }
        m_DrawAnim.Play("BoxDie");
        m_rewardState = 2;
        m_DrawAnim.SetInteger("AnimState", m_rewardState);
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
