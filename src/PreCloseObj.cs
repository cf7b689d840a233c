using UnityEngine;

/// <summary>
/// Hides m_Obj while this object is active and shows it again when this object is disabled.
/// </summary>
public class PreCloseObj : MonoBehaviour
{
    public GameObject m_Obj;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        m_Obj.SetActive(false);
    }

    void OnDisable()
    {
        m_Obj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
