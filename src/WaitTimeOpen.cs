/*
 * Activates every object in m_Obj once a fixed date has passed, and deactivates them all before
 * then.
 */
using UnityEngine;
using System;

public class WaitTimeOpen : MonoBehaviour
{
    public GameObject[] m_Obj;
    public DateTime dateTime;
    int flag;
    // Use this for initialization
    void Start()
    {
        dateTime = new DateTime(2018, 5, 20);
        // The comparison is made once, so passing the date while running changes nothing until the
        // component is created again, even though Update re-sets the objects every frame.
        flag = DateTime.Compare(dateTime, DateTime.Now);
    }

    // Update is called once per frame
    void Update()
    {
        if(flag<0)
        {
            for (int i = 0; i < m_Obj.Length; i++)
            {
                m_Obj[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < m_Obj.Length; i++)
            {
                m_Obj[i].SetActive(false);
            }
        }
    }
}
