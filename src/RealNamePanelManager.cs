/*
 * Opens a child window by index and deactivates every child when the manager is disabled, so each
 * visit starts with no window open.
 */
using UnityEngine;

public class RealNamePanelManager : MonoBehaviour
{
    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="index"></param>
    public void OpenWin(int index)
    {
        transform.GetChild(index).gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
