/*
 * Gives each window type V one live instance, held in the static g_Self. Every closed generic type
 * has its own copy of that field. Create builds the window only when none exists and otherwise
 * returns the existing one. Awake also registers instances placed in a scene. DestroyWnd and
 * RefreshText do nothing while no instance exists.
 */
using System;
using UnityEngine;

public class GeneralWnd<V> : GeneralObj where V : GeneralWnd<V>
{
	// Use this for initialization
	private void Awake()
	{
		// Registers the instance even when it was not made through Create, for example when it was
		// already in a scene.
		g_Self = GetComponent<V>();
	}

	protected override void Start()
	{
		base.Start ();
	}

	public static V g_Self = null;
	public static void DestroyWnd()
	{
		if (g_Self != null)
			g_Self.DestroySelf ();
	}

	public static void RefreshText()
	{
		if (g_Self != null)
			g_Self.RefreshTextSelf();
	}

	/// <summary>
	/// A second Create call with a different path still returns the first window and ignores the
	/// path.
	/// </summary>
	public static V Create(Transform parent, string pPath)
	{
		if (g_Self == null)
			g_Self = CreateObj<V> (parent, pPath);
		return g_Self;
	}
		
	public static V Create(Transform parent, string pPath, Vector3 vPos)
	{
		if (g_Self == null)
			g_Self = CreateObj<V> (parent, pPath, vPos);
		return g_Self;
	}

	public static V Create(Transform parent, UnityEngine.Object obj)
	{
		if (g_Self == null)
			g_Self = CreateObj<V>(parent, obj);
		return g_Self;
	}

	public static V Create(Transform parent, UnityEngine.Object obj, Vector3 vPos)
	{
		if (g_Self == null)
			g_Self = CreateObj<V>(parent, obj, vPos);
		return g_Self;
	}
}
