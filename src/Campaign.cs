using UnityEngine;
using UnityEngine.UI;

public class Campaign : MonoBehaviour
{
    public Image m_curObj;
    // Use this for initialization
    void Start()
    {
       
    }
    /// <summary>
    /// The campaign marker is shown only if PayTimeCtrl.CheckTime passes at enable time; it is not
    /// rechecked later.
    /// </summary>
    void OnEnable()
    {
        if (PayTimeCtrl.CheckTime())
        {
            m_curObj.enabled = true;
        }
        else
        {
            m_curObj.enabled = false;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
