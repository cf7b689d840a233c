/*
 * Hides a panel in two timed steps: CloseAll disables the m_Anim image after 0.13 seconds and
 * deactivates Obj after 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseHander : MonoBehaviour {
    public GameObject Obj;
    public Image m_Anim;
	void Start () {
		
	}
	
	void Update () {
		
	}

    public void CloseAll() {
        // Invoke finds methods by their string name, so renaming CloseObj or WaitClose stops these
        // calls without a compile error.
        Invoke("CloseObj",0.13f);
        Invoke("WaitClose",0.2f);
    }

    public void CloseObj() {
        m_Anim.enabled = false;
    }
    public void WaitClose() {
        Obj.SetActive(false);
    }
}
