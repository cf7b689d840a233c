using UnityEngine;

public class Ondisable : MonoBehaviour
{
    public Ondisable()
    {

    }
    void OnDisable()
    {
        // Disabling collapses X scale to zero, so whatever re-enables this object must restore or
        // animate the width.
        this.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
    }
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
