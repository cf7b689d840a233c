using UnityEngine;
using UnityEngine.UI;

public class OpenWindow : MonoBehaviour
{
    private OtherPanelManage        OtherPanel;
    // Use this for initialization
    void Start()
    {
        // Needs an object tagged OtherPanel with OtherPanelManage; OpenIDChangePanel must not run
        // before Start.
        OtherPanel = GameObject.FindGameObjectWithTag("OtherPanel").GetComponent<OtherPanelManage>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OpenIDChangePanel(int index)
    {
        OtherPanel.OpenWinByID(index);
    }
}
