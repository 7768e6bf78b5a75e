/*
 * Runs the party lobby window from a B2C_UpdateParty message. SetData looks up the stage, works
 * out whether the local account is manager, sets which buttons work, and fills six reused PartyObj
 * slots. An aid of 0 marks a solo party: invite is hidden, closing goes straight to MainWnd, and
 * the boss toggle is applied locally. Otherwise Close, StartBattle, KickCo and CheckBossCo send
 * requests through the server. Each shows LoadingWnd, polls every frame until the request leaves
 * Processing, then removes it and shows string 7 on failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class PartyWnd : GeneralWnd<PartyWnd> {
	public	UIGrid		 m_Grid1;
	public	PartyObj	 m_PartyObj;

	public	Text		 m_Title;
	public	Text		 m_MapName;
	public	Image		 m_MapIcon;

	public	Button		 m_InviteBtn;
	public	Button		 m_MapBtn;
	public	Button		 m_StartBtn;

	public	B2C_UpdateParty	 m_Protocol;
	private	_STAGE_		 m_StageData;
	private	bool		 m_IsManager;

	public	List<PartyObj>	 m_Players = new List<PartyObj>();
	/// <summary>
	/// Number of slot objects created; extra characters in a protocol beyond this are not shown.
	/// </summary>
	private	uint MaxPlayerNum { get { return 6u; } }

	static	public		string	 Prefs_FirstSingle		{ get { return "FirstSingle"; } }
	static	public		string	 Prefs_SingleStage		{ get { return "SingleStage"; } }
	static	public		string	 Prefs_SingleBoss		{ get { return "SingleBoss"; } }
	static	public		string	 Prefs_MultipleStage	{ get { return "MultipleStage"; } }
	static	public		string	 Prefs_MultipleBoss		{ get { return "MultipleBoss"; } }

	protected override	void	 Ini ()
	{
		// The first-time tip shows only in a solo party, only when no tutorial window exists, and
		// only while FirstSingle is unset. Its callback stores the key so the tip does not come
		// back.
		if (m_Protocol.aid == 0 && TutorialWnd.g_Self == null && !PlayerPrefs.HasKey(Prefs_FirstSingle))
		{
			TipWnd.Create(XmlData<uint, _Tip_>.GetData(16).tip[GameMainObj.GetLanguage], delegate()
			{
				PlayerPrefs.SetInt(Prefs_FirstSingle, 1);
			});
		}
		base.Ini();
	}
	public	override	void	RefreshTextSelf ()
	{
		base.RefreshTextSelf();
		// The null check lets the title refresh before any protocol is set. Such a window gets
		// string 38.
		if (m_Protocol != null && m_Protocol.aid != 0)
		{
			BantimeTool.GetString(m_Title, 40);
		}
		else
		{
			BantimeTool.GetString(m_Title, 38);
		}
	}
	protected	override	void	RefreshObj ()
	{
		base.RefreshObj();
	}
	public			void	SetData (B2C_UpdateParty protocol)
	{
		m_StageData = XmlData<uint, _STAGE_>.GetData(protocol.stage);
		// An unknown stage returns before anything is stored, so m_Protocol and the slots keep
		// their previous contents.
		if (m_StageData == null) { return; }

		m_Protocol = protocol;

		m_MapName.text = m_StageData.name[GameMainObj.GetLanguage];
		BantimeTool.GetIcon(m_MapIcon, m_StageData.icon);

		// The player is manager only if some character entry has the local account's aid and its
		// manager flag set.
		m_IsManager = Array.Exists(protocol.characters, obj => obj.aid == GData.g_PlayerData.GetAccountData.aid && obj.manager);

		m_InviteBtn.gameObject.SetActive(m_Protocol.aid != 0);
		m_MapBtn.interactable = m_IsManager;
		m_StartBtn.interactable = m_IsManager;

		// Slots are built on the first call only; later updates reuse them.
		if (m_Players.Count == 0)
		{
			for (int i = 0; i < MaxPlayerNum; ++i)
			{
				PartyObj player = GeneralObj.CreateObj<PartyObj>(m_Grid1.gameObject.transform, m_PartyObj, Vector3.zero);
				player.ObjShow(true);
				m_Players.Add(player);
			}
		}

		// k carries over into the second loop. With 2 characters and slot 4, slots 0 and 1 get the
		// characters, slots 2 and 3 get aid 0, and slots 4 and 5 get aid -1.
		int k = 0;
		for (; k < protocol.characters.Length && k < m_Players.Count; ++k)
		{
			m_Players[k].SetData(protocol.characters[k]);
		}
		for (; k < m_Players.Count; ++k)
		{
			m_Players[k].SetData(new DB_PartyObj(){aid = k < protocol.slot ? 0 : -1});
		}
		m_Grid1.Reposition();
	}
	public override	void	Refresh ()
	{
		base.Refresh();
		
	}

	protected IEnumerator Close ()
	{
		// Sending stage 0 is the leave request. Only when it succeeds does focus go back to
		// MainWnd.
		C2B_PartyStage send = new C2B_PartyStage();
		send.stage = 0;
		if (LoadingWnd.g_Self == null)
		{
			GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		}
		LoadingWnd.g_Self.ObjShow(true);
		var result = NetworkTask.ConnBypass.Send(send);
		// The coroutine polls each frame until the send leaves Processing. The loading window is then
		// removed whether it succeeded or failed.
		while (result.state == NetworkResult.State.Processing)
		{ yield return null; }
		if (LoadingWnd.g_Self != null)
		{
			LoadingWnd.g_Self.DestroySelf();
		}
		if (result.state == NetworkResult.State.Failed)
		{
			TipWnd.Create(BantimeTool.GetString(7), null);
			yield break;
		}
		MainScreen.ChangeFocusWnd(delegate()
		{
			GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
			MainWnd.g_Self.ObjShow(true);
		}, true);
	}
	protected IEnumerator StartBattle()
	{
		C2B_CreateBattle send = new C2B_CreateBattle();
		// The local check runs first. Any result other than NONE is shown as a note, and nothing
		// is sent.
		var r = CheckActionTask.Check(GData.g_PlayerData, send);
		if (r != RESULT.NONE)
		{
			BantimeTool.SendNote(r);
			yield break;
		}
		if (LoadingWnd.g_Self == null)
		{
			GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		}
		LoadingWnd.g_Self.ObjShow(true);
		var result = NetworkTask.ConnBypass.Send(send);
		while (result.state == NetworkResult.State.Processing)
		{ yield return null; }
		if (LoadingWnd.g_Self != null)
		{
			LoadingWnd.g_Self.DestroySelf();
		}
		if (result.state == NetworkResult.State.Failed)
		{
			TipWnd.Create(BantimeTool.GetString(7), null);
			yield break;
		}
	}
	public 		void	BossCheck (bool boss)
	{
		if (boss && !GData.g_PlayerData.BossAvailable)
		{
			BantimeTool.SendNote(RESULT.FAILED_BOSS_AVAILABLE);
			return;
		}
		
		// The choice is saved under a separate key for multiplayer and for solo. Multiplayer sends
		// it to the server, while solo edits a copy of the protocol.
		if (m_Protocol.aid != 0)
		{
			PlayerPrefs.SetInt(Prefs_MultipleBoss, boss ? 1 : 0);
			StartCoroutine(CheckBossCo(boss));
		}
		else
		{
			PlayerPrefs.SetInt(Prefs_SingleBoss, boss ? 1 : 0);
			// The copy is built from m_Protocol's string form and its first character is edited.
			// SetData then displays it and stores it as the new m_Protocol. This relies on
			// characters[0] existing.
			var p = new B2C_UpdateParty(m_Protocol.ToString());
			p.characters[0].boss = boss;
			p.characters[0].character = boss ? GData.g_PlayerData.GetAccountData.play_boss : GData.g_PlayerData.GetAccountData.play_character;
			SetData(p);
		}
	}
	public 		void	Kick (long aid, string name)
	{
		// Kicking needs both a multiplayer party and manager rights. It still asks for
		// confirmation, using string 78 with the player's name.
		if (m_Protocol.aid == 0)
		{
			return;
		}
		
		if (!m_IsManager)
		{
			return;
		}
		YesNoWnd.Create(BantimeTool.GetString(78, name), delegate()
		{
			StartCoroutine(KickCo(aid));
		});
	}
	protected IEnumerator KickCo (long aid)
	{
		C2B_PartyKick send = new C2B_PartyKick();
		send.aid = aid;
		if (LoadingWnd.g_Self == null)
		{
			GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		}
		LoadingWnd.g_Self.ObjShow(true);
		var result = NetworkTask.ConnBypass.Send(send);
		while (result.state == NetworkResult.State.Processing)
		{ yield return null; }
		if (LoadingWnd.g_Self != null)
		{
			LoadingWnd.g_Self.DestroySelf();
		}
		if (result.state == NetworkResult.State.Failed)
		{
			TipWnd.Create(BantimeTool.GetString(7), null);
			yield break;
		}
	}
	protected IEnumerator CheckBossCo (bool check)
	{
		C2B_PartyBoss send = new C2B_PartyBoss();
		send.boss = check;
		if (LoadingWnd.g_Self == null)
		{
			GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		}
		LoadingWnd.g_Self.ObjShow(true);
		var result = NetworkTask.ConnBypass.Send(send);
		while (result.state == NetworkResult.State.Processing)
		{ yield return null; }
		if (LoadingWnd.g_Self != null)
		{
			LoadingWnd.g_Self.DestroySelf();
		}
		if (result.state == NetworkResult.State.Failed)
		{
			TipWnd.Create(BantimeTool.GetString(7), null);
			yield break;
		}
	}

	public			void	UI_Close ()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
		
		// In a multiplayer party, confirmation runs the Close coroutine. A solo party returns to
		// MainWnd at once without a request.
		if (m_Protocol.aid != 0)
		{
			YesNoWnd.Create(BantimeTool.GetString(6), delegate()
			{
				StartCoroutine(Close());
			});
		}
		else
		{
			MainScreen.ChangeFocusWnd(delegate()
			{
				GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
				MainWnd.g_Self.ObjShow(true);
			}, true);
		}
	}
	public			void	UI_GameStart ()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
		
		StartCoroutine(StartBattle());
	}
	public			void	UI_Invite ()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
		
		if (m_Protocol.aid == 0)
		{
			return;
		}
		GeneralWnd<InviteWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/InviteWnd/InviteWnd");
		InviteWnd.g_Self.ObjShow(true);
	}
	public			void	UI_Map ()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
		
		// Only the manager can open the map choice; it starts from the current stage.
		if (!m_IsManager)
		{
			return;
		}
		GeneralWnd<MapChoiceWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MapChoiceWnd/MapChoiceWnd");
		MapChoiceWnd.g_Self.SetData(m_StageData);
		MapChoiceWnd.g_Self.ObjShow(true);
	}
}
