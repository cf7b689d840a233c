using System.Collections.Generic;
using UnityEngine;

public class SetOpenAndClose : MonoBehaviour
{
    public AuctionType m_AT;
    public List<GameObject> m_obj;

    /// <summary>
    /// True while the objects are shown (OpenObj), so ObjClick closes them again.
    /// </summary>
    public bool m_curState;
    // Use this for initialization
    void Start ()
    {
        m_curState = false;
	}

    void OnEnable()
    {
        m_curState = false;
    }

    /// <summary>
    /// Hiding this object also hides every object it controls, so none stays visible on its own.
    /// </summary>
    void OnDisable()
    {
        CloseObj();
    }

    public void ObjClick()
    {
        if (m_curState)
        {
            CloseObj();
        }
        else
        {
            OpenObj();
        }
    }

    public void OpenObj()
    {
        for (int i = 0; i < m_obj.Count; i++)
        {
            m_obj[i].SetActive(true);
        }
        m_curState = true;
    }

    public void CloseObj()
    {
        for (int i = 0; i < m_obj.Count; i++)
        {
            m_obj[i].SetActive(false);
        }
        m_curState = false;
    }

    // Update is called once per frame
    void Update ()
    {
	}
}
