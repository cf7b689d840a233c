using UnityEngine;

/// <summary>
/// No behaviour yet; both Unity callbacks are empty.
/// </summary>
public class DataFileDeal : MonoBehaviour {
    // Use this for initialization
    private void Start() { }

    // Update is called once per frame
    private void Update() { }
}
