/*
 * Slides the view between two garages, indices 0 and 1. RightToGarage and LeftToGarage step
 * m_curGarage within that range, or spawn m_Msg under this object at either end. MoveToGarage then
 * tweens every camera to the garage's X from m_Pos, shifts each UI library by 1080 units and
 * rearranges five UI slots, all over 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class GarageMoveControl : MonoBehaviour {
    public int m_curGarage;

    public TankManage m_TM;

    // UI库
    public GameObject[] m_UI_Lib;

    // MD库
    public GameObject[] m_Model_Lib;

    //相机
    public Transform[] m_Cameras;

    // 遮罩
    public GameObject m_HeiMask;

    public float[] m_Pos;
    public Transform[] m_UI_Pos;

    public GameObject m_Msg;

    private void Start() {
        // Only the index is reset and the cameras and UI are not moved, so the scene must start
        // laid out for garage 0.
        m_curGarage = 0;
    }

    /// <summary>
    /// 移动到车库
    /// </summary>
    /// <param name="garageIndex"></param>
    /// <param name="left"></param>
    public void MoveToGarage(int garageIndex, bool left) {
        for (var i = 0; i < m_Cameras.Length; i++) m_Cameras[i].DOLocalMoveX(m_Pos[garageIndex], 0.2f);
        if (left) {
            // DOBlendableLocalMoveBy adds a relative offset that blends with other running tweens,
            // so quick repeated moves add up instead of replacing each other.
            for (var i = 0; i < m_UI_Lib.Length; i++) m_UI_Lib[i].transform.DOBlendableLocalMoveBy(new Vector3(1080, 0, 0), 0.2f);

            // Slot 2 is centred at scale 1.2, with slots 1 and 3 beside it and the outer slots
            // shrunk to zero; the other branch shifts this layout one step so that slot 3 is
            // centred.
            m_UI_Pos[0].DOLocalMoveX(-540, 0.2f);
            m_UI_Pos[0].DOScale(Vector3.one * 0, 0.2f);
            m_UI_Pos[1].DOLocalMoveX(-275, 0.2f);
            m_UI_Pos[1].DOScale(Vector3.one * 1, 0.2f);
            m_UI_Pos[2].DOLocalMoveX(0, 0.2f);
            m_UI_Pos[2].DOScale(Vector3.one * 1.2f, 0.2f);
            m_UI_Pos[3].DOLocalMoveX(275, 0.2f);
            m_UI_Pos[3].DOScale(Vector3.one * 1, 0.2f);
            m_UI_Pos[4].DOLocalMoveX(540, 0.2f);
            m_UI_Pos[4].DOScale(Vector3.one * 0, 0.2f);
        }
        else {
            for (var i = 0; i < m_UI_Lib.Length; i++) m_UI_Lib[i].transform.DOBlendableLocalMoveBy(new Vector3(-1080, 0, 0), 0.2f);

            m_UI_Pos[0].DOLocalMoveX(-540, 0.2f);
            m_UI_Pos[0].DOScale(Vector3.one * 0, 0.2f);
            m_UI_Pos[1].DOLocalMoveX(-540, 0.2f);
            m_UI_Pos[1].DOScale(Vector3.one * 0, 0.2f);
            m_UI_Pos[2].DOLocalMoveX(-275, 0.2f);
            m_UI_Pos[2].DOScale(Vector3.one * 1, 0.2f);
            m_UI_Pos[3].DOLocalMoveX(0, 0.2f);
            m_UI_Pos[3].DOScale(Vector3.one * 1.2f, 0.2f);
            m_UI_Pos[4].DOLocalMoveX(275, 0.2f);
            m_UI_Pos[4].DOScale(Vector3.one * 1, 0.2f);
        }
    }

    /// <summary>
    /// 向右移动
    /// </summary>
    public void RightToGarage() {
        if (m_curGarage < 1) {
            m_curGarage++;
            MoveToGarage(m_curGarage, false);
        }
        else {
            Instantiate(m_Msg, transform);
        }
    }

    /// <summary>
    /// 向左移动
    /// </summary>
    public void LeftToGarage() {
        if (m_curGarage > 0) {
            m_curGarage--;
            MoveToGarage(m_curGarage, true);
        }
        else {
            Instantiate(m_Msg, transform);
        }
    }

    private void Update() { }
}
