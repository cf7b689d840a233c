using UnityEngine;
using UnityEngine.UI;

public class SetResolution : MonoBehaviour
{
    private float standard_width;
    private float standard_height;
	// Use this for initialization
	void Start () 
    {
	    
        // Caps the frame rate at 30 frames per second for the whole application.
        Application.targetFrameRate = 30;
	}

    public void GetPlatform()
    {
    }
	// Update is called once per frame
	void Update () 
    {
	
	}
}
