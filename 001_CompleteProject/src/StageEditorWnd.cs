/*
 * Drives the stage ground editor. It loads a stage record and its geometry, splits the geometry
 * into one clickable StageEditorObj per triangle, and applies each ground kind's stored triangle
 * list as flags on those objects. Three toggle rows (view, mixed, editor) are folded into bit
 * masks that the triangles read through the static g_Self. UI handlers only set dirty flags, which
 * Update processes on the next frame in a fixed order. Update also handles camera orbit and zoom,
 * click selection and editing, and keyboard shortcuts. UI_Export writes the edited lists back out
 * as text, using the same signed-number convention that ResetFlag reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Jalbevo;
using UnityEngine.SceneManagement;
using System.Linq;

public class StageEditorWnd : MonoBehaviour
{
    /// <summary>
    /// Set in Start; every StageEditorObj reads the current masks and the flag table through it.
    /// </summary>
    static public StageEditorWnd g_Self;
    /// <summary>
    /// Static, so the ID survives the scene reload done by UI_ReloadStage.
    /// </summary>
    static public uint g_StageID = 90001;
    public GameObject m_CanHide;
    public GameObject m_StageEditorObj;
    public Transform m_ObjTransform;
    public Transform m_CamTransform;
    public Camera m_MainCamera;
    public Camera m_ObjCamera;
    public Camera m_UICamera;
    public GameObject m_Tip;
    public Text m_TipText;
    public InputField m_StageInput;
    public Text m_StageIDText;
    public Text m_InfoText;
    public Button m_InfoClear;
    public Button m_EditorReset;
    public Button m_EditorClear;
    public Button m_EditorALL;
    public Toggle m_EditorMode;
    public Toggle m_WriteStageExcel;
    /// <summary>
    /// The toggle rows share one layout: index 0 is the select-all toggle, and each index i from 1
    /// maps to the i-th value of STAGE_GROUND_FLAG.
    /// </summary>
    public Toggle[] m_Views;
    public Toggle[] m_Mixed;
    public Toggle[] m_Editors;
    public Text[] m_EditorsText;
    /// <summary>
    /// Index 0 shows the count of shown triangles with more than one visible flag; later entries
    /// show per-flag counts.
    /// </summary>
    public Text[] m_NumbersText;
    private bool m_Ready;
    private _STAGE_ m_StageXml;
    private _GEOMETRY_ m_Geometry;
    /// <summary>
    /// Keyed by triangle number, which is the triangle's position in the geometry's index list and
    /// the value stored in the stage's ID lists.
    /// </summary>
    private Dictionary<int, StageEditorObj> m_StageEdtorObjs = new Dictionary<int, StageEditorObj>();
    private StageEditorObj m_LastSelectObj;
    private Vector3 m_LastMousePos = new Vector3();
    private float m_CamAngleRate = 0.3f;
    private float m_CamSizeRate = 20f;
    private float m_CamSizeScrollRate = 400f;
    private float m_CamTransRate = 30f;
    /// <summary>
    /// Dirty flags set by LoadStage and the UI handlers, each consumed once by Update.
    /// </summary>
    private bool m_SelectCheck = false;
    private bool m_ViewSelect = false;
    private bool m_MixedSelect = false;
    private bool m_EditorSelect = false;
    private bool m_RefreshGroud = false;
    private int m_MainCamMask = 0;
    private float m_OriCamSize;
    private int m_ViewFlag = 0;
    private int m_MixedFlag = 0;
    private int m_EditorFlag = 0;
    private int[] m_Numbers = new int[0];
    /// <summary>
    /// Maps each ground kind to its triangle-number list from the stage record. RefreshInfo,
    /// RefreshNumbers and UI_Export treat the entry order as the row order of the editor texts.
    /// </summary>
    private Dictionary<STAGE_GROUND_FLAG, int[]> m_FlagXmlTable = new Dictionary<STAGE_GROUND_FLAG, int[]>();

    public int ViewFlag { get{ return m_ViewFlag; } }
    public int MixedFlag { get{ return m_MixedFlag; } }
    public int EditorFlag { get{ return m_EditorFlag; } }
    /// <summary>
    /// Only the three teleport flags can be stored as negative numbers; the info text labels the
    /// two states as different ends.
    /// </summary>
    public bool EnableNegtive() { return EnableNegtive(EditorFlag); }
    public bool EnableNegtive(int flag) { return flag == (int)STAGE_GROUND_FLAG.TELEPORT    || 
                                                 flag == (int)STAGE_GROUND_FLAG.TELEPORT1   || 
                                                 flag == (int)STAGE_GROUND_FLAG.TELEPORT2; }
    public bool MixedFlagON { get{ return m_MixedFlag != 0; } }
    public Dictionary<STAGE_GROUND_FLAG, int[]> FlagXmlTable { get{ return m_FlagXmlTable; } }

    void Start()
    {
        g_Self = this;
        // The original size and culling mask are kept so UI_CameraReset and the X key can restore
        // them.
        m_OriCamSize = m_MainCamera.orthographicSize;
        m_MainCamMask = m_MainCamera.cullingMask;
        StartCoroutine(LoadStage());
    }

    /// <summary>
    /// Runs as a coroutine. If the stage or geometry record is missing it stops with m_Ready still
    /// false, so Update ignores all input.
    /// </summary>
    IEnumerator LoadStage()
    {
        m_Ready = false;
        EditorModeCheck();
        m_StageIDText.text = g_StageID.ToString();
        m_StageXml = XmlData<uint, _STAGE_>.GetData(g_StageID);
        if (m_StageXml == null) yield break;
        m_StageIDText.text += "\n" + m_StageXml.name[GameMainObj.GetLanguage];
        m_Geometry = XmlData<uint, _GEOMETRY_>.GetData(m_StageXml.m_Terrain);
        if (m_Geometry == null ) yield break;

        m_StageEdtorObjs.Clear();

        // Removes triangles left under the container before rebuilding them.
        for(int i = 0; i < m_ObjTransform.childCount; i++)
        {
            Transform child = m_ObjTransform.GetChild(i);
            if(child != null) Destroy(child.gameObject);
        }            

        // Each triangle takes three consecutive indices, and the condition skips an incomplete
        // trailing group: e.g. 7 indices give triangles 0 and 1 only.
        for (int i = 0; i * 3 + 2 < m_Geometry.m_Triangles.Length; i++)
        {
            GameObject obj_GO = Instantiate(m_StageEditorObj, transform.position, transform.rotation);
            obj_GO.transform.parent = m_ObjTransform;
            obj_GO.transform.localScale = Vector3.one;
            StageEditorObj obj_SEO = obj_GO.GetComponent<StageEditorObj>();

            if (obj_SEO != null)
            {
                // Each triangle gets its own three-vertex mesh so it can be coloured, hidden and
                // hit-tested on its own.
                Mesh mesh = new Mesh();
                int a = m_Geometry.m_Triangles[i * 3];
                int b = m_Geometry.m_Triangles[i * 3 + 1];
                int c = m_Geometry.m_Triangles[i * 3 + 2];
                mesh.vertices = new Vector3[]{m_Geometry.m_Vertices[a], m_Geometry.m_Vertices[b], m_Geometry.m_Vertices[c]};
                mesh.triangles = new int[]{0, 1, 2};

                obj_SEO.SetData(i, mesh);
                m_StageEdtorObjs[i] = obj_SEO;
            }
        }

        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.GRASS,         m_StageXml.m_Grass);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.SWAMP,         m_StageXml.m_Swamp);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.FIXED_AIR,     m_StageXml.m_FixedAir);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.FIXED_MATTER,  m_StageXml.m_FixedMatter);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.TELEPORT,      m_StageXml.m_Teleport0);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.TELEPORT1,     m_StageXml.m_Teleport1);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.TELEPORT2,     m_StageXml.m_Teleport2);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.BURN,          m_StageXml.m_Burn);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.ELECTRIC,      m_StageXml.m_Electric);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.SMOKE,         m_StageXml.m_Smoke);
        m_FlagXmlTable.Add(STAGE_GROUND_FLAG.BOOK,          m_StageXml.m_Book);

        // Applies the stored lists only after all triangles exist, since ResetFlag walks
        // m_StageEdtorObjs.
        foreach(var item in FlagXmlTable)
        {
            ResetFlag(item.Key, item.Value);
        }            

        // The stage scene is added on top of the editor scene and waited on frame by frame.
        AsyncOperation async = SceneManager.LoadSceneAsync(m_StageXml.m_Scene, LoadSceneMode.Additive);
        while (!async.isDone)
        {
            yield return null;
        }

        SceneManager.SetActiveScene(SceneManager.GetSceneByName(m_StageXml.m_Scene));
        
        // Disabling the Scene-layer colliders leaves the triangle colliders as the things the
        // click raycast is meant to hit.
        Collider[] colliders = Collider.FindObjectsOfType<Collider>();
        foreach (Collider collider in colliders)
        {
            if( collider.gameObject.layer == LayerMask.NameToLayer ( "Scene" ) )
                collider.enabled = false;
        }

        // Queues the first full mask computation and ground refresh for Update.
        m_SelectCheck = true;
        m_ViewSelect = true;
        m_EditorSelect = true;
        m_RefreshGroud = true;
        CloseTip();
        m_Ready = true;
    }

    void Update()
    {
        if (!m_Ready)
            return;

        // Order matters: SelectCheck may switch more toggles on before the masks are rebuilt, and
        // RefreshGround reads the rebuilt ViewFlag and MixedFlag.
        if (m_SelectCheck)
        {
            m_SelectCheck = false;
            SelectCheck();
        }
        if (m_ViewSelect)
        {
            m_ViewSelect = false;
            SetViewFlag();
        }
        if (m_MixedSelect)
        {
            m_MixedSelect = false;
            SetMixedFlag();
        }
        if (m_EditorSelect)
        {
            m_EditorSelect = false;
            SetEditorFlag();
        }
        if (m_RefreshGroud)
        {
            m_RefreshGroud = false;
            RefreshGround();
        }

        // Alt with left drag orbits and Alt with right drag zooms. Each mouse delta is measured
        // against the position saved at the end of the previous frame.
        if (Input.GetKey(KeyCode.LeftAlt))
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 delta = (Input.mousePosition - m_LastMousePos);
                // The pitch after the move is brought into -180..180, e.g. 350 becomes -10. The
                // check below can then limit vertical rotation to between -90 and 90 degrees; past
                // that, only yaw is applied.
                float x = m_CamTransform.eulerAngles.x - delta.y;
                if(x > 180f)
                {
                    x -= 360f;
                }
                else if(x < -180)
                {
                    x += 360f;
                }
                if(x < 90f && x > -90f)
                {
                    m_CamTransform.eulerAngles += new Vector3(-delta.y, delta.x, 0) * m_CamAngleRate;
                }
                else
                {
                    m_CamTransform.eulerAngles += new Vector3(0, delta.x, 0) * m_CamAngleRate;
                }
            }                
            else if (Input.GetMouseButton(1))
            {
                var delta = (Input.mousePosition - m_LastMousePos);
                // The size shrinks by the scaled delta only while it is larger than that amount.
                // For example, size 500 with delta.x 10 subtracts 200 and drops to 300, while a
                // move that would reach zero or below is ignored. All three cameras change
                // together so the views stay aligned.
                m_MainCamera.orthographicSize -= m_MainCamera.orthographicSize > (delta.x * m_CamSizeRate) ? (delta.x * m_CamSizeRate) : 0;

                m_ObjCamera.orthographicSize -= m_ObjCamera.orthographicSize > (delta.x * m_CamSizeRate) ? (delta.x * m_CamSizeRate) : 0;

                m_UICamera.orthographicSize -= m_UICamera.orthographicSize > (delta.x * m_CamSizeRate) ? (delta.x * m_CamSizeRate) : 0;
            }
        }
        else if (Input.mouseScrollDelta.y != 0)
        {
            // Wheel zoom follows the same rule at a larger rate per scroll step.
            m_MainCamera.orthographicSize -= m_MainCamera.orthographicSize > (Input.mouseScrollDelta.y * m_CamSizeScrollRate) ? (Input.mouseScrollDelta.y * m_CamSizeScrollRate) : 0;

            m_ObjCamera.orthographicSize -= m_ObjCamera.orthographicSize > (Input.mouseScrollDelta.y * m_CamSizeScrollRate) ? (Input.mouseScrollDelta.y * m_CamSizeScrollRate) : 0;

            m_UICamera.orthographicSize -= m_UICamera.orthographicSize > (Input.mouseScrollDelta.y * m_CamSizeScrollRate) ? (Input.mouseScrollDelta.y * m_CamSizeScrollRate) : 0;
        }
        else if (Input.GetMouseButton(2))
        {
        }
        else if (Input.GetMouseButtonDown(0))
        {
            // Uses the camera tagged as main to pick the triangle under the cursor.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.MaxValue))
            {
                Debug.DrawLine(ray.origin, hit.point);
                StageEditorObj editorObj = hit.collider.gameObject.GetComponent <StageEditorObj> ();
                if (editorObj == null)
                    return;

                // Flags change only in editor mode with at least one editor flag chosen; the
                // selection outline and info still update otherwise.
                if (m_EditorMode.isOn && m_EditorFlag > 0)
                {
                    editorObj.SetSelect();
                    RefreshNumbers();
                }

                editorObj.SetLine(true);
                // Only one outline stays highlighted: the previous selection is reset unless it is
                // the same triangle.
                if (m_LastSelectObj != null && m_LastSelectObj != editorObj)
                    m_LastSelectObj.SetLine(false);
                m_LastSelectObj = editorObj;
                RefreshInfo(m_LastSelectObj);
            }
        }
        else if (Input.GetKeyUp(KeyCode.E))
        {
            m_EditorMode.isOn = !m_EditorMode.isOn;
        }
        else if (Input.GetKeyUp(KeyCode.R))
        {
            UI_CameraReset();
        }
        else if(Input.GetKeyUp(KeyCode.Tab))
        {
            m_CanHide.SetActive(!m_CanHide.activeInHierarchy);
        }
        else if(Input.GetKeyUp(KeyCode.Z))
        {
            m_ObjTransform.gameObject.SetActive(!m_ObjTransform.gameObject.activeInHierarchy);
        }
        else if(Input.GetKeyUp(KeyCode.X))
        {
            // X switches between drawing nothing and the culling mask saved in Start.
            if(m_MainCamera.cullingMask == m_MainCamMask)
                m_MainCamera.cullingMask = 0;
            else
                m_MainCamera.cullingMask = m_MainCamMask;
        }
        else if(Input.GetKeyUp(KeyCode.Escape))
        {
            UI_InfoClear();
        }
        else if(Input.GetKeyUp(KeyCode.Alpha1))
        {
            // The number keys flip the select-all toggle at index 0 of each row.
            m_Views[0].isOn = !m_Views[0].isOn;
        }
        else if(Input.GetKeyUp(KeyCode.Alpha2))
        {
            m_Mixed[0].isOn = !m_Mixed[0].isOn;
        }
        else if(Input.GetKeyUp(KeyCode.Alpha3))
        {
            m_Editors[0].isOn = !m_Editors[0].isOn;
        }

        // Saved every frame so the next frame's drag delta is relative to this one.
        m_LastMousePos = Input.mousePosition;
    }

    /// <summary>
    /// Rebuilds the info panel for a triangle, or leaves it empty for null: number, vertex
    /// positions, and the count and names of its ground kinds.
    /// </summary>
    void RefreshInfo(StageEditorObj obj = null)
    {
        m_InfoText.text = string.Empty;
        if(obj == null)
                return;
        m_InfoText.text += "編號 : ";
        m_InfoText.text += obj.m_Num;
        m_InfoText.text += "\n";

        m_InfoText.text += "頂點座標 : ";
        // Three slots match the three vertices of every triangle mesh built by LoadStage.
        var vertixStrs = new string[3];
        for(int vI = 0; vI < obj.m_MeshFilter.mesh.vertices.Length; vI++)
        {
            vertixStrs[vI] = obj.m_MeshFilter.mesh.vertices[vI].ToString();
        }
        m_InfoText.text += string.Join("、" , vertixStrs);
        m_InfoText.text += "\n";

        // Starts at 1 because m_EditorsText index 0 is the select-all row. The index advances once
        // per flag-table entry, matched or not, so the labels stay aligned.
        int index = 1;
        List<string> groundStr = new List<string>();
        foreach(var item in FlagXmlTable)
        {
            if (!Utility.IsFlag(obj.m_Flag, (int)item.Key))
            {
                index++;
                continue;
            }
            if(!EnableNegtive((int)item.Key))
            {
                // Labels come from the editor row text with newlines and spaces removed; teleport
                // kinds get one of two suffixes chosen by the negative bit.
                groundStr.Add(m_EditorsText[index++].text.Replace("\n", string.Empty).Replace(" ", string.Empty));
            }
            else
            {
                if(Utility.IsFlag(obj.m_NegFlag, (int)item.Key))
                {
                    groundStr.Add(m_EditorsText[index++].text.Replace("\n", string.Empty).Replace(" ", string.Empty)+"(出口)");
                }
                else
                {
                    groundStr.Add(m_EditorsText[index++].text.Replace("\n", string.Empty).Replace(" ", string.Empty)+"(入口)");
                }
            }
        }            

        m_InfoText.text += "地面數量 : ";
        m_InfoText.text += groundStr.Count;
        m_InfoText.text += "\n";

        m_InfoText.text += "地面種類 : ";
        if (groundStr.Count > 0)
            m_InfoText.text += string.Join ("、", groundStr.ToArray ());
    }

    void SelectCheck()
    {
        // When a mixed filter is active, every ground kind chosen for editing is forced into the
        // mixed filter.
        if (MixedFlagON)
        {
            for (int i = 1; i < m_Mixed.Length; i++)
            {
                if (m_Mixed[i].isOn == false && m_Editors[i].isOn)
                    m_Mixed[i].isOn = true;
            }
        }

        // Any kind being edited or used in the mixed filter is forced visible, so edits are never
        // made on hidden kinds.
        for (int i = 1; i < m_Views.Length; i++)
        {
            if ( (m_Views[i].isOn == false && m_Mixed[i].isOn) ||
                 (m_Views[i].isOn == false && m_Editors[i].isOn))
                m_Views[i].isOn = true;
        }
    }

    void SetViewFlag()
    {
        m_ViewFlag = 0;
        for (int i = 1; i < m_Views.Length; i++)
        {
            if (m_Views[i].isOn)
            {
                // Looks up the enum value at position i, e.g. toggle 1 gives the second value of
                // STAGE_GROUND_FLAG.
                int temp = (int)System.Enum.GetValues(typeof(STAGE_GROUND_FLAG)).GetValue(i);
                Utility.AddFlag(ref m_ViewFlag, temp);
            }
        }
    }

    void SetMixedFlag()
    {
        m_MixedFlag = 0;
        for (int i = 1; i < m_Mixed.Length; i++)
        {
            if (m_Mixed[i].isOn)
            {
                int temp = (int)System.Enum.GetValues(typeof(STAGE_GROUND_FLAG)).GetValue(i);
                Utility.AddFlag(ref m_MixedFlag, temp);
            }
        }
    }

    void SetEditorFlag()
    {
        m_EditorFlag = 0;
        for (int i = 1; i < m_Editors.Length; i++)
        {
            if (m_Editors[i].isOn)
            {
                int temp = (int)System.Enum.GetValues(typeof(STAGE_GROUND_FLAG)).GetValue(i);
                Utility.AddFlag(ref m_EditorFlag, temp);
            }
        }
    }

    void RefreshGround()
    {
        foreach(StageEditorObj obj in  m_StageEdtorObjs.Values)
        {
            obj.SetShow();
        }
        RefreshNumbers();
    }

    /// <summary>
    /// Counts only shown triangles. A triangle with two visible flags adds one to each flag's slot
    /// and one to slot 0.
    /// </summary>
    public void RefreshNumbers()
    {
        m_Numbers = new int[m_NumbersText.Length];
        foreach (var item in m_StageEdtorObjs.Values)
        {
            if (!item.Show)
                continue;
            var index = 1;            
            var selectTemp = 0;
            foreach(var item2 in FlagXmlTable.Keys)
            {
                if (Utility.IsFlag(m_ViewFlag, (int)item2) && Utility.IsFlag(item.m_Flag, (int)item2))
                {
                    m_Numbers[index]++;
                    selectTemp++;
                }
                index++;
            }
            if (selectTemp > 1)
                m_Numbers[0]++;
        }

        for (int i = 0; i < m_NumbersText.Length; i++)
        {
            m_NumbersText[i].text = "『" + m_Numbers[i].ToString () + "』";
        }
    }

    /// <summary>
    /// Restores one flag on every triangle from a stored list. A plain number sets the flag as
    /// positive, the negated number sets it as negative, and triangles not listed lose the flag.
    /// </summary>
    public void ResetFlag(STAGE_GROUND_FLAG Flag, int[] defaultIDs)
    {
        var mFlag = (int)Flag;
        foreach (var item in m_StageEdtorObjs)
        {
            if(defaultIDs.Contains(item.Key))
            {                
                Utility.AddFlag(ref item.Value.m_Flag, mFlag);
                Utility.RemoveFlag(ref item.Value.m_NegFlag, mFlag);
            }
            else if(defaultIDs.Contains(-item.Key))
            {
                Utility.AddFlag(ref item.Value.m_Flag, mFlag);
                Utility.AddFlag(ref item.Value.m_NegFlag, mFlag);
            }
            else
            {
                Utility.RemoveFlag(ref item.Value.m_Flag, mFlag);
                Utility.RemoveFlag(ref item.Value.m_NegFlag, mFlag);
            }           
        }
    }

    /// <summary>
    /// In editor mode, every row and editing button takes the mode toggle's colours; otherwise they
    /// get the default colour block. The mixed, editor and text arrays are indexed with m_Views'
    /// length, so they must be at least that long.
    /// </summary>
    void EditorModeCheck()
    {
        var copyColorBlock = m_EditorMode.isOn ? m_EditorMode.colors : ColorBlock.defaultColorBlock;
        for (int i = 0; i < m_Views.Length; i++)
        {
            m_Views[i].colors = copyColorBlock;
            m_Mixed[i].colors = copyColorBlock;
            m_Editors[i].colors = copyColorBlock;
            m_EditorsText[i].color = copyColorBlock.highlightedColor;
            m_NumbersText[i].color = copyColorBlock.highlightedColor;
        }
        m_EditorReset.colors = copyColorBlock;
        m_EditorClear.colors = copyColorBlock;
        m_EditorALL.colors = copyColorBlock;
    }

    void OpenTip(string t)
    {
        m_TipText.text = t;
        m_Tip.SetActive(true);
    }

    void CloseTip()
    {
        m_Tip.SetActive(false);
    }

    #region UI

    public void UI_EditorMode()
    {
        EditorModeCheck();
    }

    public void UI_ViewSelectAll()
    {
        for (int i = 1; i < m_Views.Length; i++)
            m_Views[i].isOn = m_Views[0].isOn;
    }

    public void UI_MixedSelectAll()
    {
        for (int i = 1; i < m_Mixed.Length; i++)
            m_Mixed[i].isOn = m_Mixed[0].isOn;
    }

    public void UI_EditorSelectAll()
    {
        for (int i = 1; i < m_Editors.Length; i++)
            m_Editors[i].isOn = m_Editors[0].isOn;
    }

    /// <summary>
    /// UI handlers only set dirty flags; the work runs in the next Update.
    /// </summary>
    public void UI_ViewSelect()
    {
        m_SelectCheck = true;
        m_ViewSelect = true;
        m_RefreshGroud = true;
    }

    public void UI_MixedSelect()
    {
        m_SelectCheck = true;
        m_MixedSelect = true;
        m_RefreshGroud = true;
    }

    /// <summary>
    /// Changing the editor selection alters no visibility, so the ground is not refreshed.
    /// </summary>
    public void UI_EditorSelect()
    {
        m_SelectCheck = true;
        m_EditorSelect = true;
    }

    /// <summary>
    /// Clear, reset and select-all act on every bit of the current editor mask and do nothing
    /// outside editor mode.
    /// </summary>
    public void UI_EditorClear()
    {
        if (!m_EditorMode.isOn)
            return;
        foreach(var item in m_StageEdtorObjs.Values)
        {
            Utility.RemoveFlag(ref item.m_Flag, m_EditorFlag);
            Utility.RemoveFlag(ref item.m_NegFlag, m_EditorFlag);
        }
        RefreshGround();
    }

    public void UI_EditorReset()
    {
        if (!m_EditorMode.isOn)
            return;
        foreach(var item in FlagXmlTable)
        {
            if (Utility.IsFlag(m_EditorFlag, (int)item.Key))
            {
                ResetFlag(item.Key, item.Value);
            }                
        }

        RefreshGround();
    }

    public void UI_EditorAll()
    {
        if (!m_EditorMode.isOn)
            return;
        foreach(var item in m_StageEdtorObjs.Values)
        {
            Utility.AddFlag(ref item.m_Flag , m_EditorFlag);
            Utility.RemoveFlag(ref item.m_NegFlag, m_EditorFlag);
        }            
        RefreshGround();
    }

    public void UI_CameraReset()
    {
        m_CamTransform.rotation = Quaternion.identity;
        m_MainCamera.orthographicSize = m_OriCamSize;
        m_ObjCamera.orthographicSize = m_OriCamSize;
        m_UICamera.orthographicSize = m_OriCamSize;
    }

    public void UI_ReloadStage()
    {
        uint inputStageId = 0;
        // A failed parse leaves the ID at 0. Reloading the scene runs LoadStage again with the new
        // static ID.
        uint.TryParse(m_StageInput.textComponent.text, out inputStageId);
        g_StageID = inputStageId;
        SceneManager.LoadScene("StageEditor");
    }

    public void UI_InfoClear()
    {
        if (m_LastSelectObj != null)
            m_LastSelectObj.SetLine(false);
        m_LastSelectObj = null;
        RefreshInfo(null);
    }

    public void UI_Export()
    {
        // Relative to the working directory, with backslashes turned into the platform's
        // separator.
        string exportPath = @"\..\資料表格\stage.txt".Replace('\\', System.IO.Path.DirectorySeparatorChar);
        string[] xmlStrs = new string[m_EditorsText.Length];
        // Builds one comma-separated list per flag in table order, negated when the negative bit
        // is set. For example, triangle 3 positive and triangle 5 negative for one teleport kind
        // give "3,-5".
        foreach(var item in m_StageEdtorObjs)
        {
            int flagIndex = 0;
            foreach(var groundFlag in m_FlagXmlTable.Keys)
            {
                // A comma goes in before each number except the first in its list.
                if(Utility.IsFlag(item.Value.m_Flag, (int)groundFlag) && !string.IsNullOrEmpty(xmlStrs[flagIndex]))
                    xmlStrs[flagIndex] += ",";
                
                if(!Utility.IsFlag(item.Value.m_Flag, (int)groundFlag))
                {
                    flagIndex++;
                    continue;                    
                }
                
                if(Utility.IsFlag(item.Value.m_NegFlag, (int)groundFlag))
                    xmlStrs[flagIndex] += (-item.Key).ToString();
                else
                    xmlStrs[flagIndex] += item.Key.ToString();

                flagIndex++;
            }
        }

        // The output is the stage id line, then one line per editor row from index 1, pairing
        // label i with list i - 1. This is the same signed format that ResetFlag reads back.
        string finish = m_StageXml.id + "*\r\n";
        for(int i = 1; i < m_EditorsText.Length; i++)
        {
            finish += m_EditorsText[i].text + ":" + xmlStrs[i - 1] + "。\r\n";
        }
            

        try
        {
            // Creates the target folder first. Any failure here, including starting the optional
            // external tool, is shown in the tip instead of being thrown.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Directory.GetCurrentDirectory() + exportPath));
            System.IO.File.WriteAllText(System.IO.Directory.GetCurrentDirectory() + exportPath, finish);
            OpenTip("成功輸出至 " + System.IO.Directory.GetCurrentDirectory() + exportPath);
            if (m_WriteStageExcel.isOn)
            {
                System.Diagnostics.Process ExcelTool = new System.Diagnostics.Process();
                ExcelTool.StartInfo.FileName = System.IO.Directory.GetCurrentDirectory() + @"\..\server\ExcelTool\bin\Debug\ExcelTool.exe";
                ExcelTool.Start();
            }
        }
        catch(System.Exception e)
        {
            OpenTip ("=========== WARNING!! ===========\n\n" + e.Message + "\n\n<請洽Google翻譯>");
        }
        
    }

    /// <summary>
    /// Shows the keyboard shortcut list in the tip panel.
    /// </summary>
    public void UI_Help()
    {
        string hint = "<你不可不知的快捷鍵>\n\n";
        hint += "旋轉鏡頭: Alt + 左鍵\n";
        hint += "縮放鏡頭: Alt + 右鍵  or 中鍵滾輪\n";
        hint += "隱藏介面: Tab\n";
        hint += "隱藏地面 : Z\n";
        hint += "隱藏場景 : X\n";
        OpenTip(hint);
    }

    public void UI_TipOK()
    {
        CloseTip();
    }

    #endregion
}
