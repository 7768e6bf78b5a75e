/*
 * When Ani_Done is called, starts patch loading as a coroutine on GameMainObj, so it keeps running
 * after this logo object is destroyed.
 */
using UnityEngine;
using Jalbevo;

public class LogoWnd : GeneralWnd<LogoWnd> {

	public void Ani_Done()
	{
		GeneralWnd<GameMainObj>.g_Self.StartCoroutine (GeneralWnd<GameMainObj>.g_Self.LoadPatchCo());
		Destroy (gameObject);
	}
}
