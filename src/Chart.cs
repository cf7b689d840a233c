/*
 * A UI graphic whose mesh building only defers to the base MaskableGraphic.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chart : MaskableGraphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);
    }

}
