using UnityEngine;

public class GetEmail : MonoBehaviour
{
    public PanelManage m_SSL;
    public BattleSocket m_Battle;
    public bool m_bFirst;
    // Use this for initialization
    void Start()
    {
        m_Battle = m_SSL.GetBattle();
        m_bFirst = false;
    }

    /// <summary>
    /// m_bFirst is only set here and not read; the button always opens panel 6.
    /// </summary>
    public void ClickGetEmail()
    {
        if (!m_bFirst)
        {
            m_bFirst = true;
        }
        m_SSL.GoPanelByInt(6);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
