using UnityEngine;

public class CameraCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Clamps local X to the range -3.8 to 5 after other scripts have moved the camera this
		// frame. Y and Z are left unchanged.
		if(transform.localPosition.x <= -3.8f)
		{
			transform.localPosition = new Vector3(-3.8f,transform.localPosition.y,transform.localPosition.z);
		}
		else if(transform.localPosition.x >= 5)
		{
			transform.localPosition = new Vector3(5,transform.localPosition.y,transform.localPosition.z);
		}
	}
}
