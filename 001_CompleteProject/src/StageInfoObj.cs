/*
 * A stage detail panel: SetData looks up a stage record, shows its name and comment, and builds a
 * StageObj preview with clicking turned off. Horizontal drags ask the character window to switch
 * panels. The battle button checks the player's character and this stage and records the stage as
 * the report's return point. It then starts a coroutine that validates a single-battle request,
 * shows a loading window while sending it, and shows a tip if the network call fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StageInfoObj : GeneralObj, IDragHandler
{
	public uint Xid { get; private set; }

	public Text m_MapName;
	public Text m_MapComment;
	public Text m_TryText;
	public Transform m_ObjTransform;
	public StageObj m_PreStageObj;

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		TalvoviaTool.GetString (m_TryText, 224);
	}

	public void SetData (uint xid)
	{
		Xid = xid;
		var sd = Jalbevo.XmlData<uint, Jalbevo._STAGE_>.GetData (xid);
		if (sd == null)
			return;
		m_MapName.text = sd.name [ GameMainObj.GetLanguage ];
		TalvoviaTool.GetString (m_MapComment, sd.m_Comment);

		// Each call adds another StageObj under m_ObjTransform, and none are removed here.
		var stageObj = CreateObj<StageObj>(m_ObjTransform, m_PreStageObj);
		stageObj.SetData ( sd, false );
		stageObj.ObjShow (true);
	}

	#region IDragHandler 实现
	public void OnDrag (PointerEventData eventData)
	{
		if (GeneralWnd<CharWnd>.g_Self != null && GeneralWnd<CharWnd>.g_Self.InfoMoveReady) {
			// The delta is a fraction of screen width. On a 1080-pixel-wide screen, a 20-pixel
			// move gives about 0.0185, which passes the 0.015 threshold. A leftward drag has a
			// negative x and passes true.
			float fDelta = Mathf.Abs (eventData.delta.x / Screen.width);
			if (fDelta >= 0.015f) {
				GeneralWnd<CharWnd>.g_Self.ChangeInfoObj (eventData.delta.x < 0);
			}
		}

	}
	#endregion

	public void UI_SingleBattle ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		var charXml = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(GData.g_PlayerData.GetAccountData.play_character);
		if (charXml == null)
			return;
		
		var stagedata = Jalbevo.XmlData<uint, Jalbevo._STAGE_>.GetData(Xid);
		if (stagedata == null)
			return;
		
		ReportWnd.SetLastWnd (ReportWnd.LastWnd.StageInfo, Xid);
		StartCoroutine (UI_SingleBattleCo(charXml, stagedata));
	}

	protected IEnumerator UI_SingleBattleCo (Jalbevo._CHARACTER_ charXml, Jalbevo._STAGE_ stagedata)
	{
		var cmd = new Jalbevo.C2B_CreateSingleBattle ();
		cmd.stage = (uint)stagedata.id;
		cmd.character = (uint)charXml.id;
		// The request is checked locally before sending, and a non-OK result is reported and ends
		// the coroutine before any loading window appears.
		Jalbevo.RESULT result = CheckActionTask.Check (GData.g_PlayerData, cmd);
		if (result != Jalbevo.RESULT.RESULT_OK) {
			TalvoviaTool.SendNote (result);
			yield break;
		}
		if (LoadingWnd.g_Self == null) {
			LoadingWnd.Create (GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		}
		LoadingWnd.g_Self.ObjShow (true);
		
		var ns = NetworkTask.ConnBypass.Send (cmd);
		while (ns.state == Jalbevo.NetworkResult.State.Processing) {
			yield return null;
		}
		
		if (LoadingWnd.g_Self != null)
			LoadingWnd.g_Self.DestroySelf ();
		//result handle
		if (ns.state == Jalbevo.NetworkResult.State.Failed) {
			TipWnd.Create (TalvoviaTool.GetString(7), null);
		}
	}
}
