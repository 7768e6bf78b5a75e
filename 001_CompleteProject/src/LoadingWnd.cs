/*
 * Busy overlay that animates dots after string 116 on two text fields, a foreground and a
 * background copy. A coroutine cycles the suffix through "...", "", "." and ".." every half
 * second. After 60 seconds the overlay destroys itself and opens a TipWnd with string 7, unless a
 * TipWnd already exists.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class LoadingWnd : GeneralWnd<LoadingWnd>
{
	public TextMeshProUGUI m_TMText;
	public TextMeshProUGUI m_TMTextBg;

	private float fStartTime = 0;

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();		
		BantimeTool.GetString(m_TMText, 116, "...");
		BantimeTool.GetString(m_TMTextBg, 116, "...");
	}

	protected override void Start ()
	{
		base.Start ();
		this.fStartTime = Time.time;
		StartCoroutine(TextEffect());
	}

	/// <summary>
	/// The loop never exits by itself; a full cycle takes 2 seconds and stops only when Unity stops
	/// the coroutine with this object.
	/// </summary>
	protected IEnumerator TextEffect()
	{
		while (true)
		{
			BantimeTool.GetString(m_TMText, 116, "...");
			BantimeTool.GetString(m_TMTextBg, 116, "...");
			yield return new WaitForSeconds (0.5f);
			BantimeTool.GetString(m_TMText, 116, string.Empty);
			BantimeTool.GetString(m_TMTextBg, 116, string.Empty);
			yield return new WaitForSeconds(0.5f);
			BantimeTool.GetString(m_TMText, 116, ".");
			BantimeTool.GetString(m_TMTextBg, 116, ".");
			yield return new WaitForSeconds (0.5f);
			BantimeTool.GetString(m_TMText, 116, "..");
			BantimeTool.GetString(m_TMTextBg, 116, "..");
			yield return new WaitForSeconds (0.5f);
		}
	}

	protected override void Update ()
	{
		base.Update ();

		// The timeout is measured from Start: opened at 10 s, it closes on the first frame after
		// 70 s.
		if( Time.time - this.fStartTime > 60f )
		{
			// The null check keeps a second TipWnd from opening on top of an existing one.
			if( GeneralWnd<TipWnd>.g_Self == null )
			{
				TipWnd.Create(BantimeTool.GetString(7), GeneralWnd<TipWnd>.DestroyWnd);
			}
			this.DestroySelf();
		}
	}

	protected override void IniTransform()
	{
		transform.localPosition = new Vector3(0,0,-2000);
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}
}
