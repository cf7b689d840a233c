using UnityEngine;

public class GoUrl : MonoBehaviour {
    public string m_Url;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Passes m_Url unchanged to the platform's URL handler.
    /// </summary>
    public void OnClickToUrl()
    {
        Application.OpenURL(m_Url);
    }
}
