using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button follows ButtonClick.m_Click every frame, so a click blocks it until that flag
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
		if (ButtonClick.m_Click)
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
        ButtonClick.m_Click = false;
        btn_.enabled = false;
    }

    public void ReturnClick()
    {
        // Any effect lasts only until the next Update, which sets the state from ClickLimit again.
        btn_.enabled = true;
    }
}
