using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GoMain()
    {
        // Loading by name requires "Main" to be in the build's scene list.
        SceneManager.LoadScene("Main");
    }

    public void GoLogin()
    {
    }
}
