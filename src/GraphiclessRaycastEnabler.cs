/*
 * A Graphic that draws nothing: its mesh is always cleared and material and vertex dirty calls are
 * ignored. It still acts as a raycast target, so it can catch UI input over an area without
 * rendering any geometry.
 */
using System.Diagnostics.CodeAnalysis;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public class GraphiclessRaycastEnabler : UnityEngine.UI.Graphic
{
    public override void SetMaterialDirty()
    {
        return;
    }

    public override void SetVerticesDirty()
    {
        return;
    }

    protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vh)
    {
        vh.Clear();
    }
}
