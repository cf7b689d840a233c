/*
 * Every frame, shows m_Mask while the garage at m_GarageIndex is not open in m_TM's
 * m_OpenGarageState, and hides it once that garage is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class LibMaskCtrl : MonoBehaviour
{
    public TankManage m_TM;
    public int m_GarageIndex;
    public GameObject m_Mask;
    void Update ()
    {
        if (m_TM.m_OpenGarageState[m_GarageIndex])
        {
            m_Mask.SetActive(false);
        }
        else
        {
            m_Mask.SetActive(true);
        }
    }
}
