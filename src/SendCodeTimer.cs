/*
 * Holds the shared timers: how long a phone code stays valid, and one countdown per code kind.
 * Start copies the inspector's m_BackTime array into the static m_backTime and sets UsefulTime to
 * 300. Update then lowers both every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendCodeTimer : MonoBehaviour
{
    //代码验证有效时间
    [SerializeField]
    public float m_UsefulTime;

    //每次倒数的时间
    [SerializeField]
    public float[] m_BackTime;

    //代码有效时间短
    public static float UsefulTime;

    //每次倒数的时间短
    public static float[] m_backTime;


    private void Start()
    {
        GetTime();
    }

    // Update is called once per frame
    void Update()
    {
        // UsefulTime keeps falling below zero, so PhoneCode.m_Code is set to null on every frame
        // until ResetPhoneCodeTime sets 300 again.
        UsefulTime -= Time.deltaTime;
        if (UsefulTime <= 0)
        {
            PhoneCode.m_Code = null;
        }
        // Only slots 0 to 2 are decremented, one per CodeType value, so m_BackTime needs at least
        // three entries.
        if (m_backTime[0] > 0)
        {
            m_backTime[0] -= Time.deltaTime;
        }
        if (m_backTime[1] > 0)
        {
            m_backTime[1] -= Time.deltaTime;
        }
        if (m_backTime[2] > 0)
        {
            m_backTime[2] -= Time.deltaTime;
        }

    }

    private void GetTime()
    {
        UsefulTime = 300;
        m_backTime = new float[m_BackTime.Length];
        for (int i = 0; i < m_BackTime.Length; i++)
        {
            m_backTime[i] = m_BackTime[i];
        }
    }
}
