/*
 * Ties one object and two cameras to this component's enabled state. Enabling shows the object,
 * turns the main camera on and the other camera off. Disabling hides the object and turns both
 * cameras off. Any unassigned reference is skipped.
 */
using UnityEngine;

public class OOCGame : MonoBehaviour
{
    public GameObject m_obj;
    public Camera m_MainCamera;
    public Camera m_OtherCamera;

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        if (m_obj != null)
        {
            m_obj.SetActive(true);
        }
        if (m_MainCamera != null)
        {
            m_MainCamera.enabled = true;
        }
        if (m_OtherCamera != null)
        {
            m_OtherCamera.enabled = false;
        }
    }

    void OnDisable()
    {
        if (m_obj != null)
        {
            m_obj.SetActive(false);
        }
        if (m_MainCamera != null)
        {
            m_MainCamera.enabled = false;
        }
        if (m_OtherCamera != null)
        {
            // The other camera ends disabled in both states; nothing here turns it on.
            m_OtherCamera.enabled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
