/*
 * A selectable country entry: SetData stores the id and fills its name and flag from it, and a
 * click hands that id to the open role-creation window, then closes the country list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CountryObj : GeneralObj
{
	public Text m_Country;
	public Image m_Flag;

	uint Xid { get; set; }
	public void SetData (uint xid)
	{
		Xid = xid;
		TalvoviaTool.GetCountry (m_Country, xid);
		TalvoviaTool.GetCountry (m_Flag, xid);
	}

	public void UI_SelectCountry ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		if (GeneralWnd<CreateRoleWnd>.g_Self != null) {
			GeneralWnd<CreateRoleWnd>.g_Self.SelectCountry (Xid);
		}
		GeneralWnd<CountryWnd>.DestroyWnd ();
	}
}
