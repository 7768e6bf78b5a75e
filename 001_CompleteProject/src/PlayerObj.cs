/*
 * Shows a player's head image in battle and records when its data was last set.
 */
using System;
using Jalbevo;
using UnityEngine;
using UnityEngine.UI;

public class PlayerObj : GeneralObj
{
	public Image m_Head;

	private DateTime m_RefreshTime = DateTime.MinValue;

	public DateTime RefreshTime
	{
		get
		{
			return this.m_RefreshTime;
		}
	}

	public void Awake()
	{
	}

	public void SetData(DB_StageRealPlayer protocol, DateTime t)
	{
		this.m_RefreshTime = t;
		TalvoviaTool.GetHead(this.m_Head, protocol.charXid);
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			// Grays the head through BattleWnd when protocol.isStone is set, and only if a battle
			// window exists.
			GeneralWnd<BattleWnd>.g_Self.SetGrayImage(protocol.isStone, new Image[]
			{
				this.m_Head
			});
		}
	}

	public void SetDisconnect(bool b)
	{
	}
}
