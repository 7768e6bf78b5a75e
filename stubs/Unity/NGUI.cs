// Stand-ins for the NGUI widgets the game names (UIWidget, UIGrid, UILabel, UISprite, the tweens,
// UIEventListener): data holders; UIGrid.Reposition lines its active children up.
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
    public float cellWidth = 200;
    public float cellHeight = 200;
    public UIWidget.Pivot pivot;

    /// <summary>
    /// Lines the active children up one under another.
    /// </summary>
    public void Reposition()
    {
        var children = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
        for (int i = 0; i < children.Length; ++i)
            children[i].localPosition = new Vector3(0, -i * cellHeight, 0);
    }
}

public class TweenPosition : MonoBehaviour { }
public class TweenScale : MonoBehaviour { }
public class TweenRotation : MonoBehaviour { }

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}
