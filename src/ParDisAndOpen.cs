/*
 * Declares a MonoBehaviour component with no members or behaviour.
 */
using UnityEngine;

public class ParDisAndOpen : MonoBehaviour {
}
