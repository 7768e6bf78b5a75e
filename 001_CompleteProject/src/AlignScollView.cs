/*
 * Lets the user drag a grid of UI cells inside a mask, then settles the grid when the drag ends.
 * It either snaps the grid back into line with the mask or lets it glide to a stop under friction.
 * OnDrag moves the grid's transform directly by the pointer delta. OnEndDrag measures the
 * children's combined bounds against the mask edges and starts one of two coroutines. The Draging
 * flag is shared with those coroutines: a new drag sets it, and each running coroutine stops on
 * its next frame so the user takes over.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AlignScollView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public CanvasScaler m_Canvas;
    public UIGrid m_Grid;
    public RectTransform m_Mask;
    public bool m_Horizontal = true;
    public bool m_Vertical = true;
    /// <summary>
    /// Deceleration used by SmoothPosition, in reference units per second squared; a larger value
    /// gives a shorter glide.
    /// </summary>
    public float m_Friction = 1000.0f;
    /// <summary>
    /// Duration in seconds of the linear snap-back run by OverFix.
    /// </summary>
    public float m_OverFixTime = 0.07f;
    /// <summary>
    /// Outer bounds of all grid children: the highest top, lowest bottom, leftmost left and
    /// rightmost right edge.
    /// </summary>
    struct LimitPosition
    {
        public float Top;
        public float Bot;
        public float Left;
        public float Right;

        public LimitPosition(float top, float bot, float left, float right)
        {
            Top = top;
            Bot = bot;
            Left = left;
            Right = right;
        }
    }

    // Constrains
    Vector2 ScreenSize { get { return m_Canvas.referenceResolution; } }
    int CellCount { get { return m_Grid.transform.childCount; } }
    float CellWidth { get { return m_Grid.cellWidth; } }
    float CellHeight { get { return m_Grid.cellHeight; } }
    //Mask Edge
    float TopEdge { get { return m_Mask.position.y + m_Mask.sizeDelta.y * (1.0f - m_Mask.pivot.y); } }
    /// <summary>
    /// Each mask edge is the mask position offset by its size times the pivot share on that side.
    /// With position.y 100, height 400 and pivot.y 0.5, TopEdge is 300 and BotEdge is -100.
    /// </summary>
    float BotEdge { get { return m_Mask.position.y - m_Mask.sizeDelta.y * m_Mask.pivot.y; } }
    float LeftEdge { get { return m_Mask.position.x - m_Mask.sizeDelta.x * m_Mask.pivot.x; } }
    float RightEdge { get { return m_Mask.position.x + m_Mask.sizeDelta.x * (1.0f - m_Mask.pivot.x); } }
    bool Draging { get; set; }
    void Start()
    {
        RePosition();
    }
    /// <summary>
    /// Shifts the grid so the side of its content bounds named by the grid pivot lines up with the
    /// same side of the mask. The Center pivot matches the two midpoints instead.
    /// </summary>
    public void RePosition()
    {
        // GetLimitPosition needs at least one child, otherwise its bounds stay at the float
        // extremes.
        if (m_Grid.transform.childCount <= 0)
        {
            return;
        }
        var limitPos = GetLimitPosition();
        switch(m_Grid.pivot)
        {
            case UIWidget.Pivot.TopLeft:
                // Example: LeftEdge 0 and content Left -50 moves the grid +50 in x, so the
                // content's left side sits on the mask's left side.
                m_Grid.transform.position += new Vector3(LeftEdge - limitPos.Left, TopEdge - limitPos.Top, 0.0f);
                break;
            case UIWidget.Pivot.Top:
                m_Grid.transform.position += new Vector3(0.0f, TopEdge - limitPos.Top, 0.0f);
                break;
            case UIWidget.Pivot.TopRight:
                m_Grid.transform.position += new Vector3(RightEdge - limitPos.Right, TopEdge - limitPos.Top, 0.0f);
                break;
            case UIWidget.Pivot.Left:
                m_Grid.transform.position += new Vector3(LeftEdge - limitPos.Left, 0.0f, 0.0f);
                break;
            case UIWidget.Pivot.Center:
                var midX1 = (RightEdge + LeftEdge) / 2.0f;
                var midY1 = (TopEdge + BotEdge) / 2.0f;
                var midX2 = (limitPos.Right + limitPos.Left) / 2.0f;
                var midY2 = (limitPos.Top + limitPos.Bot) / 2.0f;
                m_Grid.transform.position += new Vector3(midX1 - midX2, midY1 - midY2, 0.0f);
                break;
            case UIWidget.Pivot.Right:
                m_Grid.transform.position += new Vector3(RightEdge - limitPos.Right, 0.0f, 0.0f);
                break;
            case UIWidget.Pivot.BottomLeft:
                m_Grid.transform.position += new Vector3(LeftEdge - limitPos.Left, BotEdge - limitPos.Bot, 0.0f);
                break;
            case UIWidget.Pivot.Bottom:
                m_Grid.transform.position += new Vector3(0.0f, BotEdge - limitPos.Bot, 0.0f);
                break;
            case UIWidget.Pivot.BottomRight:
                m_Grid.transform.position += new Vector3(RightEdge - limitPos.Right, BotEdge - limitPos.Bot, 0.0f);
                break;
        }
    }
    //Private
    Vector3 GetDragSpeed(Vector2 delta)
    {
        Vector3 v = new Vector3
            (
                m_Horizontal ? ScreenSize.x * delta.x / Screen.width : 0.0f,
                m_Vertical ? ScreenSize.y * delta.y / Screen.height : 0.0f,
                0.0f
            );
        return v;
    }
    LimitPosition GetLimitPosition()
    {
        // The bounds start at the opposite extremes, so the first child sets all four values.
        // Every child must be a RectTransform, or the foreach cast throws.
        float topEdge = float.MinValue;
        float botEdge = float.MaxValue;
        float leftEdge = float.MaxValue;
        float rightEdge = float.MinValue;
        foreach(RectTransform rect in m_Grid.transform)
        {
            float t = rect.position.y + rect.sizeDelta.y * (1.0f - rect.pivot.y);
            if(t > topEdge)
                topEdge = t;
            float b = rect.position.y - rect.sizeDelta.y * rect.pivot.y;
            if(b < botEdge)
                botEdge = b;
            float l = rect.position.x - rect.sizeDelta.x * rect.pivot.x;
            if(l < leftEdge)
                leftEdge = l;
            float r = rect.position.x + rect.sizeDelta.x * (1.0f - rect.pivot.x);
            if(r > rightEdge)
                rightEdge = r;
        }
        return new LimitPosition(topEdge, botEdge, leftEdge, rightEdge);
    }
    //IBeginDragHandler
    public void OnBeginDrag(PointerEventData eventData)
    {
        Draging = true;
    }
    //IDragHandler
    public void OnDrag(PointerEventData eventData)
    {
        if (m_Grid.transform.childCount <= 0)
        {
            return;
        }
        m_Grid.transform.position += GetDragSpeed(eventData.delta);
    }
    //IEndDragHandler
    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_Grid.transform.childCount <= 0)
        {
            return;
        }
        if (!m_Horizontal && !m_Vertical)
        {
            return;
        }
        Draging = false;
        var limitPos = GetLimitPosition();

        // 計算回歸 Pos
        Vector2 over = Vector2.zero;
        //Vertical
        if (limitPos.Top - limitPos.Bot <= TopEdge - BotEdge)
        {
            // Content no taller than the mask is pinned by pivot: to the top, the centre or the
            // bottom. This runs even when vertical scrolling is off. Pivots with no vertical side
            // (Left, Right) leave over.y at zero.
            switch (m_Grid.pivot)
            {
                case UIWidget.Pivot.TopLeft:
                case UIWidget.Pivot.Top:
                case UIWidget.Pivot.TopRight:
                    over.y = limitPos.Top - TopEdge;
                    break;
                case UIWidget.Pivot.Center:
                    over.y = (limitPos.Top + limitPos.Bot - TopEdge - BotEdge) / 2.0f;
                    break;
                case UIWidget.Pivot.BottomLeft:
                case UIWidget.Pivot.Bottom:
                case UIWidget.Pivot.BottomRight:
                    over.y = limitPos.Bot - BotEdge;
                    break;
            }
        }
        else if (m_Vertical)
        {
            // Taller content is only corrected when a gap shows. If its bottom sits above the mask
            // bottom, it is pulled down; if its top sits below the mask top, it is pushed up.
            // Example: Bot -50 and BotEdge -100 give over.y 50.
            over.y = limitPos.Bot > BotEdge ? limitPos.Bot - BotEdge :
                     limitPos.Top < TopEdge ? limitPos.Top - TopEdge : 0.0f;
        }
        //Horizontal
        if (limitPos.Right - limitPos.Left <= RightEdge - LeftEdge)
        {
            // Same rule as the vertical case on the x axis. Pivots with no horizontal side (Top,
            // Center-less Top/Bottom) keep over.x at zero.
            switch (m_Grid.pivot)
            {
                case UIWidget.Pivot.TopLeft:
                case UIWidget.Pivot.Left:
                case UIWidget.Pivot.BottomLeft:
                    over.x = limitPos.Left - LeftEdge;
                    break;
                case UIWidget.Pivot.Center:
                    over.x = (limitPos.Right + limitPos.Left - RightEdge - LeftEdge) / 2.0f;
                    break;
                case UIWidget.Pivot.TopRight:
                case UIWidget.Pivot.Right:
                case UIWidget.Pivot.BottomRight:
                    over.x = limitPos.Right - RightEdge;
                    break;
            }
        }
        else if (m_Horizontal)
        {
            over.x = limitPos.Left > LeftEdge ? limitPos.Left - LeftEdge :
                     limitPos.Right < RightEdge ? limitPos.Right - RightEdge : 0.0f;
        }

        // An out-of-bounds grid is snapped back; an in-bounds grid continues moving with the last
        // frame's drag delta as its speed.
        if (over != Vector2.zero)
        {
            StartCoroutine(OverFix(over));
        }
        else
        {
            StartCoroutine(SmoothPosition(eventData.delta, limitPos));
        }
    }
    /// <summary>
    /// Moves the grid by -over in a straight line over m_OverFixTime seconds, measured from the
    /// position at the moment it started.
    /// </summary>
    IEnumerator OverFix(Vector2 over)
    {
        float t0 = Time.time;
        float total = m_OverFixTime;
        Vector3 pos0 = m_Grid.transform.position;
        float t;
        while ((t = Time.time - t0) <= total)
        {
            if (Draging)
                yield break;

            var v = over * t / total;
            m_Grid.transform.position = pos0 - new Vector3(v.x, v.y, 0);
            yield return null;
        }
        // The final assignment lands exactly on the target, since the last loop frame usually
        // falls short of t equal to total.
        m_Grid.transform.position = pos0 - new Vector3(over.x, over.y, 0);
    }
    /// <summary>
    /// Glides the grid under constant deceleration. Each axis stops at its own time |v| /
    /// m_Friction and holds there until the longer axis finishes. No bounds are checked during the
    /// glide.
    /// </summary>
    IEnumerator SmoothPosition(Vector2 delta, LimitPosition limitPos)
    {
        Vector3 v = GetDragSpeed(delta);
        if (!m_Horizontal)
            v.x = 0.0f;
        if (!m_Vertical)
            v.y = 0.0f;
        Vector3 pos0 = m_Grid.transform.position;
        float t0 = Time.time;
        float tx = Math.Abs(v.x / m_Friction);
        float ty = Math.Abs(v.y / m_Friction);
        while (Time.time - t0 <= Math.Max(tx, ty))
        {
            if (Draging)
                yield break;

            float t = Time.time - t0;
            float cx = Math.Min(t, tx);
            float cy = Math.Min(t, ty);
            // This is distance under uniform deceleration. With v.x 500 and friction 1000, tx is
            // 0.5 s and the grid travels 500·0.5 − 500·0.25 = 125 units.
            float sx = v.x * cx - Math.Sign(v.x) * 0.5f * m_Friction * cx * cx;
            float sy = v.y * cy - Math.Sign(v.y) * 0.5f * m_Friction * cy * cy;
            m_Grid.transform.position = pos0 + new Vector3(sx, sy, 0);
            yield return null;
        }
    }
}
