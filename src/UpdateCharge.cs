/*
 * Shows a fee of one percent of TransAmount, worked out again every frame and cut to four
 * decimals. It shows zero on enable, on disable, and when no amount is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateCharge : MonoBehaviour {

    public void OnEnable()
    {
        gameObject.GetComponent<Text>().text = "手续费： 0.0000 ACET";
    }
	
	// Update is called once per frame
	public void Update () {
        if (TransPassjudge.TransAmount != null && TransPassjudge.TransAmount != string.Empty)
        {
            char spltchar = '.';
            // For example, "100" times 0.01 gives 1, shown as "1.0000", and "12.3456" gives
            // 0.123456, shown as "0.1234". Digits past the fourth are dropped, not rounded.
            string str = (double.Parse(TransPassjudge.TransAmount) * 0.01).ToString();
            var num = str.Split(spltchar);

            if(num.Length == 1)
            {
                gameObject.GetComponent<Text>().text = "手续费： " + num[0]+".0000 ACET";
            }
            else if(num.Length == 2)
            {
                num[1] = num[1]+"0000";
                num[1] = num[1].Substring(0, 4);
                gameObject.GetComponent<Text>().text = "手续费： " + num[0]+"."+ num[1] + " ACET";
            }
            else
            {
                // Any other split count falls back to the zero fee text.
                gameObject.GetComponent<Text>().text = "手续费： 0.0000 ACET";
            }
        }
        else
        {
            gameObject.GetComponent<Text>().text = "手续费： 0.0000 ACET";
        }
	}

    public void OnDisable()
    {
        gameObject.GetComponent<Text>().text = "手续费： 0.0000 ACET";
    }
}
