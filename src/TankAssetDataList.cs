using UnityEngine;

/// <summary>
/// Sits on the object tagged "TankAsset" and holds the tank detail popup that
/// GetAssetDataByID.ClickOpenHope shows.
/// </summary>
public class TankAssetDataList : MonoBehaviour
{
    /// <summary>
    /// The tank detail popup (child(1).child(0) is its Text).
    /// </summary>
    public GameObject m_HopObj;
}
