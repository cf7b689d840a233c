using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour; the component only marks its object.
/// </summary>
public class ProgressBar : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
