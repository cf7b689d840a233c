using UnityEngine;
using UnityEngine.UI;

public class UpdateACET : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Rebuilt every frame so it always shows the current TransAmount.
        gameObject.GetComponent<Text>().text = "已经转出<color=#f5b300> " + TransPassjudge.TransAmount + " </color><color=#f5b300>ACET</color>";
	}
}
