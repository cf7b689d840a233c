/*
 * Keeps a confirm button in step with a Toggle. Each enabling turns the Toggle off, and
 * SafeTipsConfirm swaps the button's sprite and enables or disables its Button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToggleStart : MonoBehaviour
{
    public GameObject SafeTipConfirmBtn;

    void OnEnable ()
    {
        GetComponent<Toggle>().isOn = false;
    }

    /// <summary>
    /// The sprite is loaded from Resources on every call, and only the Button component is
    /// disabled, so the button stays visible while it cannot be clicked.
    /// </summary>
    public void SafeTipsConfirm(bool Confirm)
    {
        if (Confirm)
        {
            SafeTipConfirmBtn.GetComponent<Image>().sprite = Resources.Load("Agree1", typeof(Sprite)) as Sprite;
            SafeTipConfirmBtn.GetComponent<Button>().enabled = true;
        }
        else
        {
            SafeTipConfirmBtn.GetComponent<Image>().sprite = Resources.Load("Agree2", typeof(Sprite)) as Sprite;
            SafeTipConfirmBtn.GetComponent<Button>().enabled = false;
        }
    }
}
