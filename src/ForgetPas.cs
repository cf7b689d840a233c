using UnityEngine;
/// <summary>
/// Collapses to zero scale when disabled, so the next opening can scale up from nothing.
/// </summary>
public class ForgetPas : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnDisable()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
