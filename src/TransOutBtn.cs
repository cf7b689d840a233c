/*
 * Raises the static TransOutbtn flag whenever this object is enabled; nothing here lowers it.
 */
using UnityEngine;

public class TransOutBtn : MonoBehaviour {

    public static bool TransOutbtn;

	void OnEnable()
    {
        TransOutbtn = true;
    }
	
}
