/*
 * Resets the shared static BagCardIndex to 0 whenever any instance is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using TankClient;

public class GetCurID : MonoBehaviour
{
    //卡片索引ID
    public static uint BagCardIndex;
    void OnEnable()
    {
        BagCardIndex = 0;
    }
}
