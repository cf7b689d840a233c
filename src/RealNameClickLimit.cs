/*
 * Sets its Button's enabled state every frame from the static Click flag; RealNameWriteEnd clears
 * the flag when an upload starts and HttpMsgBack sets it again on a reply or error.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealNameClickLimit : MonoBehaviour
{
    public static bool Click;

    void OnEnable()
    {
        Click = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Click == false)
        {
            gameObject.GetComponent<Button>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<Button>().enabled = true;
        }
    }
}
