/*
 * Inventory used as the bag panel. It is reached through a singleton found by the KnapsackPanel
 * tag on first access and then cached, so the tagged object must be active at that first access.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class KnapsackPanel : Inventory
{
    private static KnapsackPanel _Ins;
    public static KnapsackPanel GetIns {
        get {
            if (_Ins == null){
                _Ins = GameObject.FindGameObjectWithTag("KnapsackPanel").GetComponent<KnapsackPanel>();
                }
            return _Ins;
        }
    }
}
