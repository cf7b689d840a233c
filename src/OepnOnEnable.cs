using UnityEngine;

/// <summary>
/// 完美打开
/// </summary>
public class OepnOnEnable : MonoBehaviour
{
    public GameObject m_Obj;
    // Use this for initialization
    void Start()
    {
    
    }

    /// <summary>
    /// Keeps m_Obj's active state in step with this object: shown on enable, hidden on disable.
    /// </summary>
    private void OnEnable()
    {
        m_Obj.SetActive(true);
    }

    private void OnDisable()
    {
        m_Obj.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
