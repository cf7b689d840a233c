/*
 * Logs the Md5Sum hash of the inspector-set str whenever SetPrint is called.
 */
using UnityEngine;

public class TestScript : MonoBehaviour 
{
    public string str = string.Empty;
	void Start () 
    {
		
	}
	
	void Update () 
    {
		
	}

    public void SetPrint()
    {
        Debug.Log(LoginAndCreate.Md5Sum(str));
    }
}
