/*
 * On start, clones the template row under the vertical layout for each announcement entry, newest
 * id first, revealing one per frame. Once all rows are built, the template is destroyed. The close
 * button plays a sound and destroys the window.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class AnnounceWnd : GeneralWnd<AnnounceWnd>
{
	public VerticalLayoutGroup m_VerLayout;
	public AnnounceObj m_PreAnnounceObj;

	protected override void Start()
	{
		base.Start();
		StartCoroutine(CreateAnnounceObj());
	}

	IEnumerator CreateAnnounceObj()
	{
		foreach (var item in XmlData<uint, _ANNOUNCEMENT_>.All.OrderByDescending(x => x.id))
		{
			var obj = CreateObj<AnnounceObj>(m_VerLayout.transform, m_PreAnnounceObj);
			obj.SetData(item);
			obj.ObjShow(true);
			yield return null;
		}
		if (m_PreAnnounceObj != null)
		{
			Destroy(m_PreAnnounceObj.gameObject);
			m_PreAnnounceObj = null;
		}
	}

	public void UI_CloseBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
		DestroyWnd();
	}
}
