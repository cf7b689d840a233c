using UnityEngine;
using UnityEngine.UI;

public class FixSocket : MonoBehaviour {

    public Dropdown m_Dp;
	// Use this for initialization
	void Start () 
    {
        // Server types count from 1 and dropdown indices from 0, so type 1 selects option 0.
        m_Dp.value = JFSocket.m_serverType-1;
	}
    public void TheChangeValue(int value)
    {
        JFSocket.m_serverType = value + 1;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
