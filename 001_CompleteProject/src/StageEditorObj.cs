/*
 * Holds one ground triangle of the edited stage: its mesh, collider and outline, plus two bit
 * masks. m_Flag lists the triangle's ground kinds, and m_NegFlag marks which of those bits are
 * stored as negative triangle numbers. The window assigns the mesh through SetData, calls
 * SetSelect on an edit click, and calls SetShow to recompute material, visibility and vertex alpha
 * from its view and mixed masks.
 */
using UnityEngine;
using System.Linq;
using Jalbevo;

public class StageEditorObj : MonoBehaviour
{
    public MeshCollider m_MeshCollider;
    public MeshFilter m_MeshFilter;
    public MeshRenderer m_MeshRanderer;
    public LineRenderer m_LineRenderer;
    public Material[] m_Material;
    [HideInInspector]
    public int m_Num;
    [HideInInspector]
    public int m_Flag = 0;
    public int m_NegFlag = 0;

    static private float SelectWidth { get { return 100f; } }
    static private float UnSecectWidth { get { return 30f; } }
    static private Color SelectColor { get { return Color.yellow; } }
    static private Color UnSelectColor { get { return Color.white; } }
    
    public bool Show
    {
        get { return m_MeshRanderer.enabled; }
        set { m_MeshRanderer.enabled = value; }
    }

    void Start ()
    {
        SetLine(false);
    }

    public void SetData(int num, Mesh mesh)
    {
        m_Num = num;
        // Stays hidden until the window's first SetShow pass.
        Show = false;
        m_MeshCollider.sharedMesh = mesh;
        m_MeshFilter.mesh = mesh;

        // Repeating the first vertex closes the outline back to its start.
        Vector3[] positions = new Vector3[] 
        {
            mesh.vertices[0],
            mesh.vertices[1],
            mesh.vertices[2],
            mesh.vertices[0]
        };
        m_LineRenderer.SetPositions(positions);
    }

    public void SetSelect()
    {
        // For the window's current editor flag: if absent, a click adds it as positive. For flags
        // that allow negatives, a positive entry turns negative and a negative one is removed, so
        // clicks cycle absent, positive, negative. For other flags a second click removes it.
        var add = Utility.IsFlag(m_Flag, StageEditorWnd.g_Self.EditorFlag);
        if(!add)
        {
            Utility.AddFlag(ref m_Flag, StageEditorWnd.g_Self.EditorFlag);
            Utility.RemoveFlag(ref m_NegFlag, StageEditorWnd.g_Self.EditorFlag);
        }
        else if (StageEditorWnd.g_Self.EnableNegtive())
        {
            if(!Utility.IsFlag(m_NegFlag, StageEditorWnd.g_Self.EditorFlag))
            {
                Utility.AddFlag(ref m_Flag, StageEditorWnd.g_Self.EditorFlag);
                Utility.AddFlag(ref m_NegFlag, StageEditorWnd.g_Self.EditorFlag);
            }
            else
            {
                Utility.RemoveFlag(ref m_Flag, StageEditorWnd.g_Self.EditorFlag);
                Utility.RemoveFlag(ref m_NegFlag, StageEditorWnd.g_Self.EditorFlag);
            }
        }
        else
        {
            Utility.RemoveFlag(ref m_Flag, StageEditorWnd.g_Self.EditorFlag);
            Utility.RemoveFlag(ref m_NegFlag, StageEditorWnd.g_Self.EditorFlag);
        }

        SetShow();
    }

    public void SetLine(bool select)
    {
        if(select)
        {
            m_LineRenderer.SetColors(SelectColor, SelectColor);
            m_LineRenderer.SetWidth(SelectWidth, SelectWidth);
        }
        else
        {
            m_LineRenderer.SetColors(UnSelectColor, UnSelectColor);
            m_LineRenderer.SetWidth(UnSecectWidth, UnSecectWidth);
        }
    }

    public void SetShow()
    {
        // Counts flags present in both this triangle and the view mask, keeping the last one
        // matched.
        var count = 0;
        var selectFlag = 0;
        foreach(var item in StageEditorWnd.g_Self.FlagXmlTable.Keys)
        {
            var flag = (int)item;
            if (Utility.IsFlag(m_Flag, flag) && Utility.IsFlag(StageEditorWnd.g_Self.ViewFlag, flag))
            {
                count++;
                selectFlag = flag;
            }
        }

        // Exactly one visible flag picks a material by its bit position, e.g. flag value 4 gives
        // Log2 of 2, so m_Material[3]. No match or several matches use m_Material[0].
        m_MeshRanderer.material = count == 1 ? m_Material[(int)Mathf.Log(selectFlag, 2) + 1] : m_Material[0];

        // An active mixed filter also requires a match with MixedFlag before the triangle is
        // shown.
        if (StageEditorWnd.g_Self.MixedFlagON)
        {
            if (Utility.IsFlag(m_Flag, StageEditorWnd.g_Self.MixedFlag))
                Show = count > 0;
            else
                Show = false;
        }
        else 
            Show = count > 0;

        // A single visible flag stored as negative is drawn at half alpha through the vertex
        // colours; otherwise the colours reset to opaque white.
        if (count == 1 && Utility.IsFlag(m_NegFlag, selectFlag))
        {
            m_MeshFilter.sharedMesh.colors = Enumerable.Repeat(new Color(1, 1, 1, 0.5f), m_MeshFilter.sharedMesh.vertexCount).ToArray();
        }
        else
        {
            m_MeshFilter.sharedMesh.colors = Enumerable.Repeat(Color.white, m_MeshFilter.sharedMesh.vertexCount).ToArray();
        }
    }    
}
