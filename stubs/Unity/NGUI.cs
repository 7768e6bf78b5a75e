// Stand-ins for the NGUI widgets the game names (UIWidget, UIGrid, UILabel, UISprite, the tweens,
// UIEventListener): data holders; UIGrid.Reposition lines its active children up in its cells.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public Pivot pivot;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Vertical;
    public float cellWidth = 200;
    public float cellHeight = 200;
    /// <summary>
    /// Cells in a line before the next line starts; 0 keeps one line.
    /// </summary>
    public int maxPerLine;
    public UIWidget.Pivot pivot;

    public void Reposition()
    {
        var children = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
        for (int i = 0; i < children.Length; ++i)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i, across = maxPerLine > 0 ? i / maxPerLine : 0;
            children[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(along * cellWidth, -across * cellHeight, 0)
                : new Vector3(across * cellWidth, -along * cellHeight, 0);
        }
    }
}

public class UITweener : MonoBehaviour
{
    public float duration = 1;
    public float delay;
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}
