/*
 * Rewrites this Text every frame with a rich-text transfer prompt built from TransAmount and the
 * target Name that WalletEventHandle stores when a trade query succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTrade : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        gameObject.GetComponent<Text>().text = "您即将转账 <color=#f5b300>" +
                                                       TransPassjudge.TransAmount +
                                                      "</color><color=#f5b300>ACET</color>至<color=#63a5ff>" +
                                                      WalletEventHandle.Name + "</color>";
    }
}
