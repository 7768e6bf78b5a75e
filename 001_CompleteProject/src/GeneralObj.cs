/*
 * Base behaviour for game objects. It caches the transform, gameObject and renderer lookups,
 * records that Start has run, and provides a show/hide cycle. ObjShow(true) runs Ini only the
 * first time and RefreshObj on every show, while ObjShow(false) runs CloseObj; activation is
 * toggled after those callbacks. The CreateObj helpers instantiate an object, parent it, position
 * it through IniTransform and leave it inactive, so callers must call ObjShow to display it.
 */
using UnityEngine;

public class GeneralObj : MonoBehaviour
{
    /// <summary>
    /// Set after the first Ini and never cleared, so Ini runs at most once per instance.
    /// </summary>
    protected bool m_bIni;
    
    private Transform m_transform;
    private GameObject m_gameObject;
	private Renderer m_renderer;

    private bool m_Started;

    #region Component
    public Transform transform
    {
        get
        {
            // Unity's boolean test fails for a destroyed or unset reference, so the cache is
            // refetched in that case.
            if (!m_transform) m_transform = base.transform;
            return m_transform;
        }
    }

    public GameObject gameObject
    {
        get
        {
            if (!m_gameObject) m_gameObject = base.gameObject;
            return m_gameObject;
        }
    }

    public Renderer renderer
    {
        get
        {
            // If the object has no Renderer, this stays null and GetComponent runs on every
            // access.
            if (!m_renderer) m_renderer = GetComponent<Renderer>();
            return m_renderer;
        }
    }
    #endregion Component

    #region MonoBehaviour
    public bool Started
    {
        get { return m_Started; }
    }

    protected virtual void Start()
    {
        m_Started = true;
    }

    protected virtual void FixedUpdate()
    {

    }

    protected virtual void Update()
    {

    }

    #endregion MonoBehaviour
    #region Virual
    public virtual void DestroySelf()
    {
        // Hiding first runs CloseObj before the object is destroyed.
        ObjShow(false);
        DestroyImmediate(gameObject);
    }

    public virtual void ObjShow(bool bShow = true)
    {
        if (bShow)
        {
            // Ini and RefreshObj run before SetActive(true), so on the first show they run while
            // the object is still inactive.
            if (!m_bIni)
            {
                Ini();
                m_bIni = true;
            }
            RefreshObj();
        }
        else
            CloseObj();

        gameObject.SetActive(bShow);
    }

    protected virtual void Ini()
    {
        RefreshTextSelf();
    }
    protected virtual void RefreshObj()
    {

    }

    protected virtual void CloseObj()
    {

    }
    public virtual void Refresh()
    {

    }

    public virtual void RefreshTextSelf()
    {

    }

    protected virtual void IniTransform()
    {
        TalvoviaTool.GameObjectIni(this);
    }

    protected virtual void IniTransform(Vector3 vPos)
    {
        TalvoviaTool.GameObjectIni(this, vPos);
    }
    #endregion Virual

    #region CreateObj
    public static V CreateObj<V>(Transform parent, string pPath, Vector3? vPos) where V : GeneralObj
    {
        // GetComponent returns null if the loaded prefab has no V component.
        V v = (Instantiate(Resources.Load(pPath)) as GameObject).GetComponent<V>();
        v.transform.SetParent(parent);
        if (vPos != null)
            v.IniTransform((Vector3)vPos);
        else
            v.IniTransform();
        v.gameObject.SetActive(false);
        
        return v;
    }

    public static V CreateObj<V>(Transform parent, string pPath) where V : GeneralObj
    {
        return CreateObj<V>(parent, pPath, null);
    }

    public static V CreateObj<V>(Transform parent, Object obj, Vector3? vPos) where V : GeneralObj
    {
        // The cast succeeds only when obj is itself a V component; a GameObject passed here yields
        // null.
        V v = Instantiate(obj) as V;
        v.transform.SetParent(parent);
        if (vPos != null)
            v.IniTransform((Vector3)vPos);
        else
            v.IniTransform();
        v.gameObject.SetActive(false);

        return v;
    }

    public static V CreateObj<V>(Transform parent, Object obj) where V : GeneralObj
    {
        return CreateObj<V>(parent, obj, null);
    }
    #endregion CreateObj
}
