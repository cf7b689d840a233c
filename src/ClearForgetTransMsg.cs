/*
 * Clears three input fields on the frame after the static Clear flag is raised, then lowers the
 * flag; enabling the object drops any request raised while it was inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearForgetTransMsg : MonoBehaviour
{
    public static bool Clear = false;

    public InputField Input_1;
    public InputField Input_2;
    public InputField Input_3;

    void OnEnable()
    {
        Clear = false;
    }

    void Update()
    {
        if (Clear)
        {
            Input_1.text = null;
            Input_2.text = null;
            Input_3.text = null;

            Clear = false;
        }
    }
}
