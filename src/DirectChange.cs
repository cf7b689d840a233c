/*
 * Slides this object between three fixed local x positions with short tweens, and switches to the
 * Login scene after writing a marker file.
 */
using UnityEngine;
using System.IO;
using DG.Tweening;

public class DirectChange : MonoBehaviour
{
    public int m_index;
    /// <summary>
    /// m_index selects one of these three x positions, and the two lean methods keep it within 0 to
    /// 2.
    /// </summary>
    public int[] m_pos = new int[3] { -1080, 0, 1080 };
    // Use this for initialization
    void Start()
    {
        // Only the index is reset; the object is not moved to m_pos[0] here.
        m_index = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void GoMain()
    {
        // The file is overwritten with the same single line on every call.
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/guide.yy");
        sw.WriteLine("TT");
        sw.Close();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
    }
    public void LeftLean()
    {
        if (m_index != 2)
        {
            m_index += 1;
            this.transform.DOLocalMoveX(m_pos[m_index], 0.2f);
        }
    }
    public void RightLean()
    {
        if (m_index != 0)
        {
            m_index -= 1;
            this.transform.DOLocalMoveX(m_pos[m_index], 0.2f);
        }
    }
}
