/*
 * Shows and hides the windows in m_ChildWin by array index, either instantly or with a 0.4-second
 * DOTween scale animation. An index outside the array throws.
 */
using UnityEngine;
using DG.Tweening;

public class OtherPanelManage : MonoBehaviour
{
    public GameObject[] m_ChildWin;

    public void OpenWinByID(int index)
    {
        m_ChildWin[index].SetActive(true);
    }
    public void CloseWinByID(int index)
    {
        m_ChildWin[index].SetActive(false);
    }
    public void Act_OpenWinByID(int index)
    {
        m_ChildWin[index].SetActive(true);
        m_ChildWin[index].transform.localScale = new Vector3(0, 0, 0);
        m_ChildWin[index].transform.DOScale(new Vector3(1, 1, 1), 0.4f);
    }
    public void Act_CloseWinByID(int index)
    {
        m_ChildWin[index].transform.localScale = new Vector3(1, 1, 1);
        // Scale is set to 1 first so the shrink always starts from full size. The window is
        // deactivated only when the tween completes.
        m_ChildWin[index].transform.DOScale(new Vector3(0, 0, 0), 0.4f)
            .OnComplete(() =>
            {
                m_ChildWin[index].SetActive(false);
            });
    }
}
