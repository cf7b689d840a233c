using UnityEngine;

public class Des : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Destroys the whole GameObject, not only this component. Unity carries this out at the end of
    /// the frame.
    /// </summary>
    public void OnDes()
    {
        Destroy(gameObject);
    }
}
