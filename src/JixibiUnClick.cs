using UnityEngine;

/// <summary>
/// Empty behaviour, its Start and Update do nothing, so attaching it only marks the object.
/// </summary>
public class JixibiUnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }
}
