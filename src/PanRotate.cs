using UnityEngine;

public class PanRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 10 degrees per second about Z, scaled by frame time so the speed does not depend
        // on frame rate.
        transform.Rotate(new Vector3(0, 0, 10) * Time.deltaTime);
	}
}
