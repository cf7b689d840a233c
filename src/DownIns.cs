/*
 * Overrides UpIns.Ins to spawn m_prefab at m_pos and move the clone to the "PreLi" layer.
 */
using UnityEngine;

public class DownIns : UpIns {
    public override void Ins() {
        var go = Instantiate(m_prefab);
        go.transform.position = m_pos.position;
        go.transform.gameObject.layer = LayerMask.NameToLayer("PreLi");
        // Only direct children are relayered; deeper descendants keep their own layer.
        for (var i = 0; i < go.transform.childCount; i++) {
            go.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("PreLi");
        }
    }
}
