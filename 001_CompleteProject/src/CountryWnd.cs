/*
 * A country picker window: on Start a coroutine builds one CountryObj per country record under the
 * grid and then lays the grid out. Closing plays a cancel sound and destroys the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CountryWnd : GeneralWnd<CountryWnd>
{
	public Text m_Title;
	public UIGrid m_Grid;
	public CountryObj m_PreCountryObj;

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		TalvoviaTool.GetString (m_Title, 97);
	}

	protected override void Start ()
	{
		base.Start ();
		StartCoroutine (CreateCountryObjs ());
	}

	IEnumerator CreateCountryObjs ()
	{
		foreach (var i in Jalbevo.XmlData<uint,Jalbevo._COUNTRY_>.All) {
			var obj = CreateObj<CountryObj>(m_Grid.transform, m_PreCountryObj);
			obj.SetData(i.id);
			obj.ObjShow(true);
			// Yielding once per entry spreads creation over frames, and Reposition waits until
			// every entry exists.
			yield return null;
		}
		m_Grid.Reposition ();
	}

	public void UI_Close ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/cancel");
		DestroyWnd ();
	}

	protected override void IniTransform ()
	{
		base.IniTransform ();
		transform.position = new Vector3 (0, 0, -1000);
	}
}
