using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ties m_Obj's active state to this object's own active state.
/// </summary>
public class OpenGameScene : MonoBehaviour {
	public GameObject m_Obj;
	// Use this for initialization
	void Start () {
		
	}
	
    private void OnEnable()
    {
        m_Obj.SetActive(true);
    }
    private void OnDisable()
    {
        m_Obj.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
