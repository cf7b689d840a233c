/*
 * Tracks a stack of open sub-panels on the auction screen and handles the Escape key. With nothing
 * stacked, Escape returns to the main panel; otherwise it hides the top panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AuctionBack : MonoBehaviour
{
    /// <summary>
    /// Callers push with AddObj and must call PopObj themselves, because Escape only hides the top
    /// object and leaves it on the stack.
    /// </summary>
    public Stack<GameObject> m_backObj;
    protected PanelManage m_PM;
    // Use this for initialization
    void Start()
    {
        m_backObj = new Stack<GameObject>();
        m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
        m_PM.BackMain();
    }

    public void AddObj(GameObject obj)
    {
        m_backObj.Push(obj);
    }
    public void PopObj()
    {
        m_backObj.Pop();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(m_backObj.Count == 0)
            {
                m_PM.BackMain();
            }
            else
            {
                m_backObj.Peek().SetActive(false);
            }
        }
    }
}
