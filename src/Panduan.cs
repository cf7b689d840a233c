using UnityEngine;

/// <summary>
/// Right/wrong state of the SMS code input: PhoneCode sets isTrue when the typed code is
/// compared (PhoneCode shows its own mark).
/// </summary>
public class Panduan : MonoBehaviour
{
    public bool isTrue;
}
