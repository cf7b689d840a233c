using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button follows WalletRecieveMsg.ClickLimit every frame, so a click blocks it until that flag
/// is set true again.
/// </summary>
public class WalletClickLimit : MonoBehaviour {

    private Button btn_;

    void OnEnable ()
    {
        btn_ = this.gameObject.GetComponent<Button>();
        btn_.enabled = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (WalletRecieveMsg.ClickLimit)
        {
            btn_.enabled = true;
        }
        else
        {
            btn_.enabled = false;
        }
	}

    public void ClickWallet()
    {
        WalletRecieveMsg.ClickLimit = false;
        btn_.enabled = false;
    }

    public void ReturnClick()
    {
        // Any effect lasts only until the next Update, which sets the state from ClickLimit again.
        btn_.enabled = true;
    }
}
