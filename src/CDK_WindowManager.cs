/*
 * Shows and hides child windows by index, and opens or closes the CDK panel (OtherPanelManage ID
 * 2) while toggling the Top slider. On enable every window except Win[0] is hidden, and Escape
 * closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class CDK_WindowManager : MonoBehaviour
{
    public GameObject[] Win;
    private void OnEnable()
    {
        ResetWin();
    }
    public void OpenWin(int index)
    {
        Win[index].SetActive(true);
    }
    public void CloseWin(int index)
    {
        Win[index].SetActive(false);
    }
    public void ActOpen()
    {
        GameObject.FindGameObjectWithTag("OtherPanel").GetComponent<OtherPanelManage>().Act_OpenWinByID(2);
        GameObject.FindGameObjectWithTag("Top").GetComponent<SliderControl>().enabled = false;
    }
    public void ActCloseWin()
    {
        GameObject.FindGameObjectWithTag("OtherPanel").GetComponent<OtherPanelManage>().Act_CloseWinByID(2);
        GameObject.FindGameObjectWithTag("Top").GetComponent<SliderControl>().enabled = true;
    }
    public void ResetWin()
    {
        // Starting at 1 leaves Win[0] as it was.
        for (int i = 1; i < Win.Length; i++)
        {
            Win[i].SetActive(false);
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is checked every frame while this component is active.
            ActCloseWin();
        }
    }
}
