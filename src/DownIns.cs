using UnityEngine;

/// <summary>
/// Spawns the prefab at m_pos and puts it and its direct children on the "PreLi" layer.
/// </summary>
public class DownIns : UpIns {
    public override void Ins() {
        var go = Instantiate(m_prefab);
        go.transform.position = m_pos.position;
        for (var i = 0; i < go.transform.childCount; i++) {
            // The root is set inside the loop, so a prefab with no children keeps its own layer.
            go.transform.gameObject.layer = LayerMask.NameToLayer("PreLi");
            go.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("PreLi");
        }
    }
}
