/*
 * Fades the whole screen between windows through the static colour g_Mask. ClosingCo raises its
 * alpha from 0 to 1 over 0.5 s and OpeningCo lowers it back. OnRenderImage blits through a mask
 * material whenever the alpha is above zero. ChangeFocusWnd fades out, runs CloseWnd and the
 * action, then fades in, with canvas raycasts off during the fades.
 */
using UnityEngine;
using System.Collections;

public class MainScreen : GeneralWnd<MainScreen>
{
	public static Color g_Mask = new Color(0,0,0,0);

	public static bool Closing{ get; protected set;}
	public static bool Opening{ get; protected set;}

	protected Material m_MaskMat;

	/// <summary>
	/// Returns IEnumerable, so callers step it with foreach, one frame per item. Setting epsilon
	/// first makes OnRenderImage use the mask at once; 0.25 s in, the alpha is 0.5.
	/// </summary>
	public static IEnumerable ClosingCo()
	{
		Closing = true;
		g_Mask.a = float.Epsilon;
		GameMainObj.CanvasRaycast = false;
		float now = Time.time;
		while(Time.time - now < 0.5f)
		{
			g_Mask.a = (Time.time - now) / 0.5f;
			yield return null;
		}
		
		g_Mask.a = 1;
		Closing = false;
	}

	/// <summary>
	/// Raycasts stay off for the whole fade and are set to canvas_raycast only at the end.
	/// </summary>
	public static IEnumerable OpeningCo(bool canvas_raycast = true)
	{
		GameMainObj.CanvasRaycast = false;
		
		Opening = true;
		float now = Time.time;
		while(Time.time - now < 0.5f)
		{
			g_Mask.a = 1 - (Time.time - now) / 0.5f;
			yield return null;
		}
		GameMainObj.CanvasRaycast = canvas_raycast;
		
		g_Mask.a = 0;
		Opening = false;
	}

	protected static IEnumerator ChangeFocusCo( System.Action action)
	{
		foreach (object obj in ClosingCo())
			yield return null;
		
		CloseWnd ();
		
		// 換場景 //
		if (action != null)
			action();
		
		foreach (object obj in OpeningCo(true))
			yield return null;
	}

	public static void ChangeFocusWnd(System.Action action, bool bAni = true)
	{
		// The animated path needs a live g_Self to host the coroutine; the immediate path leaves
		// g_Mask untouched.
		if (bAni)
			g_Self.StartCoroutine (ChangeFocusCo (action));
		else
        {
			CloseWnd();

            if (action != null)
                action();
        }
    }

	protected void OnRenderImage(RenderTexture src, RenderTexture dst)
	{
		if (m_MaskMat == null)
		{
			m_MaskMat = new Material(Shader.Find("Jalbevo/UIScreenMask"));
		}
		
		m_MaskMat.SetColor("_Color", g_Mask);
		// An alpha of zero copies the frame unchanged and skips the mask material.
		if (g_Mask.a <= 0)
			Graphics.Blit(src, dst);
		else
			Graphics.Blit(src, dst, m_MaskMat);
	}
	
	protected void OnDestroy()
	{
		if (m_MaskMat != null)
		{
			GameObject.Destroy(m_MaskMat);
		}
	}
	
	public static void CloseWnd()
	{
		// GetComponentsInChildren includes GameMainObj itself, hence its skip; MainScreen,
		// AudioManager, Loading and TutorialWnd also survive the clear.
		foreach(GeneralObj obj in GeneralWnd<GameMainObj>.g_Self.GetComponentsInChildren<GeneralObj>())
		{
			if (obj == null)
				continue;
			
			if (obj is GameMainObj)
				continue;
			
			if (obj is MainScreen)
				continue;
			
			if (obj is AudioManager)
				continue;
			
	        if (obj is Loading)
	            continue;

            if (obj is TutorialWnd)
                continue;

            obj.DestroySelf();
		}

        // Runs after the destroy calls so that assets no longer referenced can be released.
        Resources.UnloadUnusedAssets();
    }

	public static void WndRefreshText()
	{
		// Calls RefreshTextSelf on every GeneralObj under GameMainObj, including GameMainObj
		// itself.
		foreach(GeneralObj obj in GeneralWnd<GameMainObj>.g_Self.GetComponentsInChildren<GeneralObj>())
		{
			obj.RefreshTextSelf();
		}
	}
}
