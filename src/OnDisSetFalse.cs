using UnityEngine;

public class OnDisSetFalse : MonoBehaviour {

    public GameObject[] m_Obj;
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Hides every object in m_Obj whenever this component is disabled.
	/// </summary>
	void OnDisable () {
        for (int i = 0; i < m_Obj.Length; i++)
        {
            m_Obj[i].SetActive(false);
        }   
    }
	// Update is called once per frame
	void Update () {
	
	}

}
