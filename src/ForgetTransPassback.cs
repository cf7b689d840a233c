/*
 * Raises the shared ForgetTransPassbool on every enabling and lowers it when OnClick runs, which
 * steers the Escape and back handlers that read it.
 */
using UnityEngine;

public class ForgetTransPassback : MonoBehaviour {

    public static bool ForgetTransPassbool=false;
    // Use this for initialization
    void Start () {
		
	}

    void OnEnable()
    {
        ForgetTransPassbool = true;
    }

    public void OnClick()
    {
        ForgetTransPassbool = false;
    }
}
