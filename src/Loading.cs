using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to the loading screen; it has no logic of its own.
/// </summary>
public class Loading : MonoBehaviour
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
