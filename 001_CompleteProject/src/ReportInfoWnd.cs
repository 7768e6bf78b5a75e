/*
 * Fills a grid with report rows. The local player's row comes first, built from stored player data
 * and the given gains, followed by one row per protocol report entry in list order. The single MVP
 * badge moves to each flagged row, so with several flags it ends up on the last one. Close plays a
 * sound and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class ReportInfoWnd : GeneralWnd<ReportInfoWnd>
{
	public Text m_Title;
	public Text m_AllInviteText;

	public Image m_MVP;
	
	public GridLayoutGroup m_GridLayout;
	public ReportInfoObj m_PreReportInfoObj;
	
	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_Title.GetString(111);
		m_AllInviteText.GetString(112);
	}
	
	public void SetData(B2C_FinishBattle protocol, _CHARACTER_ myCharXml, int addCoin, int addScore)
	{
		ReportInfoObj reportInfoObj = GeneralObj.CreateObj<ReportInfoObj>(m_GridLayout.transform, m_PreReportInfoObj);
		reportInfoObj.SetData(GData.g_PlayerData.Name, GData.g_PlayerData.GetAccountData.country, addCoin, addScore, GData.g_PlayerData.Score, myCharXml.id);
		reportInfoObj.ObjShow(true);

		if(protocol.mvp)
		{
			m_MVP.transform.parent = reportInfoObj.transform;
			// The offset is local to the row the badge now belongs to.
			m_MVP.transform.localPosition = new Vector3(230, 32, 0);
			m_MVP.gameObject.SetActive(true);
		}

		foreach (DB_REPORT_DATA data in protocol.reportDatas)
		{
			ReportInfoObj obj = GeneralObj.CreateObj<ReportInfoObj>(m_GridLayout.transform, m_PreReportInfoObj);
			obj.SetData(data.name, data.country, data.addCoin, data.addScore, data.score, data.charXid);
			obj.ObjShow(true);

			if(data.mvp)
			{
				m_MVP.transform.parent = obj.transform;
				m_MVP.transform.localPosition = new Vector3(230, 32, 0);
				m_MVP.gameObject.SetActive(true);
			}
		}
	}
	
	public void UI_AllInvite()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
	}
	
	public void UI_Close()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
		DestroyWnd();
	}
}
