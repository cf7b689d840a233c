/*
 * Copies the stored transfer target ID into this InputField whenever it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateID : MonoBehaviour {

    private void OnEnable()
    {
        gameObject.GetComponent<InputField>().text = TransPassjudge.TransID; 
    }
}
