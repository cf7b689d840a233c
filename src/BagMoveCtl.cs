/*
 * Keeps a RectTransform inside a fixed box every frame, clamping local x to [-480, 480] and y to
 * [-900, 900]; z is reset to 0 whenever a clamp applies.
 */
using UnityEngine;
using TankClient;
using UnityEngine.EventSystems;

public class BagMoveCtl : MonoBehaviour
{
    public RectTransform m_Rts;
    // Use this for initialization
    void Start ()
    {
        m_Rts = GetComponent<RectTransform>();
    }
    
    // Update is called once per frame
    void Update()
    {
        // Both axes are checked in the same frame, e.g. (500, -950) becomes (480, -950, 0) and
        // then (480, -900, 0).
        if (m_Rts.localPosition.x < -480)
        {
            m_Rts.localPosition = new Vector3(-480, m_Rts.localPosition.y, 0);
        }
        else if (m_Rts.localPosition.x > 480)
        {
            m_Rts.localPosition = new Vector3(480, m_Rts.localPosition.y, 0);
        }

        if (m_Rts.localPosition.y < -900)
        {
            m_Rts.localPosition = new Vector3(m_Rts.localPosition.x, -900, 0);
        }
        else if (m_Rts.localPosition.y > 900)
        {
            m_Rts.localPosition = new Vector3(m_Rts.localPosition.x, 900, 0);
        }
    }
}
