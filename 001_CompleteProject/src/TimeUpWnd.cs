/*
 * This window destroys its own GameObject when Ani_End is called.
 */
using System;
using UnityEngine;

public class TimeUpWnd : GeneralWnd<TimeUpWnd>
{
	private void Ani_End()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
