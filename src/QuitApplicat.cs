using UnityEngine;
using UnityEngine.UI;

public class QuitApplicat : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Application.Quit closes a built player but has no effect in the editor.
    /// </summary>
    public void TQuit()
    {
        Application.Quit();
    }
}
