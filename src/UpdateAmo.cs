/*
 * When enabled, refills the amount InputField from TransAmount, parsed and printed again so
 * padding zeros vanish ("12.5000" shows "12.5"), or clears it when no amount is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateAmo : MonoBehaviour {

    void OnEnable()
    {
        if (TransPassjudge.TransAmount != null && TransPassjudge.TransAmount != string.Empty)
        {
            gameObject.GetComponent<InputField>().text =  double.Parse(TransPassjudge.TransAmount).ToString();
        }
        else
        {
            gameObject.GetComponent<InputField>().text = null;
        }
    }
}
