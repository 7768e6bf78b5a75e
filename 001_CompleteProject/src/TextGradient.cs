/*
 * Tints UI mesh vertices with a vertical gradient. The first pass finds the lowest and highest
 * vertex y. The second pass blends from bottomColor at the lowest y to topColor at the highest,
 * then multiplies the result channel by channel with each vertex's existing colour.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Text的渐变颜色效果
/// </summary>
[AddComponentMenu("UI/Effects/TextGradient")]
public class TextGradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;      //渐变后的颜色
    public Color32 bottomColor = Color.black;   //渐变前的颜色


    public override void ModifyMesh(VertexHelper vh)
    {
        float MinY = -1;
        float MaxY = -1;
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            UIVertex vert = new UIVertex();
            vh.PopulateUIVertex(ref vert, i);
            // The first vertex seeds both bounds.
            if (i == 0)
                MinY = MaxY = vert.position.y;
            // The first vertex has already set both bounds, so else-if is enough.
            if (vert.position.y > MaxY)
                MaxY = vert.position.y;
            else if (vert.position.y < MinY)
                MinY = vert.position.y;
        }

        float h = (MaxY - MinY);
 

        for (int i = 0; i < vh.currentVertCount; i++)
        {
            UIVertex vert = new UIVertex();
            vh.PopulateUIVertex(ref vert, i);
            
            // A vertex halfway up gets a blend factor of 0.5, an even mix of the two colours.
            Color32 color1 = Color32.Lerp(bottomColor, topColor, ((vert.position.y - MinY) / h));
            // Each channel is scaled back to 0–255: a gradient red of 200 on text red 128 gives
            // 200*128/255 = 100, and white text leaves the gradient unchanged.
            vert.color = new Color32((byte)(color1.r * vert.color.r / 255), (byte)(color1.g * vert.color.g / 255), (byte)(color1.b * vert.color.b / 255), (byte)(color1.a * vert.color.a / 255));
            vh.SetUIVertex(vert, i);
        }
    }
}
