/*
 * Shows a list one page at a time. The data is pulled from a source delegate, and one object is
 * built per item on the current page. Refresh or DesignationPage must run first, because they load
 * m_Datas and the page count that ChangePage and SetPage read. Paging wraps around at both ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ChangePageTool<T1,T2> where T2:GeneralObj
{
	public ChangePageTool(Func<List<T1>> aDataSource,Func<T1,T2> aObjCreater,int nNumPrePage)
	{
		m_NumPrePage      = nNumPrePage;
		m_DataSource	  = aDataSource;
		m_ObjCreater	  = aObjCreater;
	}
	protected readonly Func<List<T1>> m_DataSource;
	protected readonly Func<T1, T2>   m_ObjCreater;
	protected readonly int			  m_NumPrePage;
	protected List<T1>   m_Datas;
	protected List<T2>   m_Objs = new List<T2>();
	public virtual void ChangePage(bool bNext)
	{
		if (m_nMaxPageNum <= 1)
			return;

		// Pages are 1-based. Stepping past the last page wraps to page 1, and stepping before page
		// 1 wraps to the last page.
		int nPage = m_nNowPage + (bNext ? 1:-1);

		ClampPage(ref nPage);

		SetPage(nPage);
	}

	public int m_nNowPage{ get; protected set;}
	public int m_nMaxPageNum{ get; protected set;}

	public List<T2> m_ObjsList
	{
		get{ return m_Objs;}
	}

	public virtual void ClampPage_Refresh()
	{
		// Zero means no page has been chosen yet. A page count that has shrunk pulls the current
		// page back to the new last page.
		if (m_nNowPage == 0) 
		{
			m_nNowPage = 1;
		}
		if (m_nNowPage > m_nMaxPageNum) 
		{
			m_nNowPage = m_nMaxPageNum;
		}
	}

	protected virtual void CalculatePage()
	{
		m_Datas = m_DataSource();
		int nModPage = 0;
		// m_NumPrePage must be positive, or DivRem throws. With 25 items and 10 per page this
		// gives 2 remainder 5, so 3 pages. An empty source still reports 1 page.
		int nPage = Math.DivRem (m_Datas.Count, m_NumPrePage, out nModPage);
		m_nMaxPageNum = nPage + (nModPage > 0 ? 1 : 0);
		if (m_nMaxPageNum < 1)
			m_nMaxPageNum = 1;
	}

	protected virtual void ClampPage(ref int nPage)
	{
		if (nPage > m_nMaxPageNum) {
			nPage = 1;
		} else if (nPage < 1) {
			nPage = m_nMaxPageNum;
		}
	}

	public virtual void Refresh()
	{
		CalculatePage ();

		ClampPage_Refresh ();

		SetPage (m_nNowPage);
	}

	public virtual void DesignationPage(int nPage)
	{
		CalculatePage ();

		m_nNowPage = nPage;

		ClampPage_Refresh ();

		SetPage (m_nNowPage);
	}

	protected virtual void SetPage(int nPage)
	{
		// Page 2 with 10 per page skips 10 items and takes up to 10. The last page may hold fewer.
		var datas = m_Datas.Skip ((nPage - 1) * m_NumPrePage).Take(m_NumPrePage);


		// The previous page's objects go to ClearObj before the new page's objects are created and
		// added.
		TalvoviaTool.ClearObj (m_Objs);

		foreach (T1 req in datas) {
			m_Objs.Add (m_ObjCreater (req));
		}

		m_nNowPage = nPage;
	}
}
