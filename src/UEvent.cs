using UnityEngine;

/// <summary>
/// Has no fields or logic; attaching it changes no behaviour.
/// </summary>
public class UEvent : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

    }
}
