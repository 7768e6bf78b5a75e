/*
 * Shows one row of a quest or achievement list and sends the claim request when its button is
 * pressed. Each SetData overload reads the player's progress and done record, asks the type's
 * FindByIndex for the current and next tier, and fills the texts, bar, reward icon and button from
 * the tier it finds. It also records the type and whether it was a quest, and UI_GetBtn uses that
 * to pick SendQuestDone or SendAchieveDone. So SetData must run before the button is used. Both
 * send coroutines check the request locally first, then show a loading window and wait on the
 * network result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Jalbevo;

public class AchieveObj : GeneralObj
{
	public Text m_AchieveName;
	public Text m_Value;
	public Text m_Coin;
	public Text m_Ticket;
	public Text m_GetBtnText;
	public Text m_UndoneText;
	public Text m_DoneText;
	public Image m_Bar;
	public Image m_Head;
        public Image m_HeadBg;
	public Sprite m_CharHeadBg;
	public Sprite m_BossHeadBg;
	public GameObject m_GetBtn;
	public GameObject m_CoinObj;
	public GameObject m_CharObj;
	public GameObject m_TicketObj;
	/// <summary>
	/// Only the property that matches the last SetData overload called holds a value that matters;
	/// IsQuest says which one it is.
	/// </summary>
	public _QUEST_.Type QuestType { get; private set; }
	public _ACHIEVE_.Type AchieveType { get; private set; }
	bool IsQuest { get; set; }
	/// <summary>
	/// Reset to false at the start of each SetData, and set true only when a next tier exists and
	/// the progress value reaches its need.
	/// </summary>
	public bool CanGet { get; private set; }

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		// After the base refresh, fills the three fixed labels from the string table by their ids.
		TalvoviaTool.GetString(m_GetBtnText, 118U);
		TalvoviaTool.GetString(m_UndoneText, 119U);
		TalvoviaTool.GetString(m_DoneText, 133U);
	}

	/// <summary>
	/// Toggles the enabled flag on every Graphic component, so the GameObject stays active and its
	/// scripts keep running. GetComponentsInChildren without includeInactive skips inactive
	/// children, so these are left alone.
	/// </summary>
	public void SetActive (bool active)
	{
		foreach (Graphic g in GetComponentsInChildren<Graphic>())
		g.enabled = active;
	}

	public void SetData (_QUEST_.Type type)
	{
		IsQuest = true;
		QuestType = type;
		CanGet = false;
		int value = GData.g_PlayerData.GetQuestValue(type);
		// -1 stands for "no done record", and FindByIndex receives it as is.
		int finishedIndex = -1;
		DB_QUEST_DONE_DATA done = GData.g_PlayerData.GetQuestDone(type);
		if (done != null) finishedIndex = done.xml_index;
		// Score is the one type whose missing record is treated as index 0 instead of -1.
		if (type == _QUEST_.Type.Score && finishedIndex == -1) finishedIndex = 0;
		_QUEST_ cur = null;
		_QUEST_ next = null;
		_QUEST_.FindByIndex(type, finishedIndex, out cur, out next);
		// There are three cases: a next tier to work toward, only a current tier, or neither.
		if (next != null)
		{
			CanGet = value >= next.need;
			m_AchieveName.text = next.name[GameMainObj.GetLanguage];
			// Once the goal is reached, overshoot is hidden: with value 120 and need 100 it shows
			// "100/100", and with value 30 it shows "30/100".
			m_Value.text = CanGet ? (next.need + "/" + next.need) : (value + "/" + next.need);
			// With value 30 and need 100 the fill is 0.3. A need of 0 fills the bar fully, which
			// avoids dividing by zero. Image clamps values above 1.
			m_Bar.fillAmount = next.need == 0 ? 1f : ((float)value / next.need);
			m_UndoneText.gameObject.SetActive(!CanGet);
			m_DoneText.gameObject.SetActive(false);
			m_GetBtn.SetActive(CanGet);
			// Every reward group is hidden first, and then at most one is shown by getType. Any
			// other getType leaves them all hidden.
			m_HeadBg.gameObject.SetActive(false);
			m_CoinObj.SetActive(false);
			m_CharObj.SetActive(false);
			m_TicketObj.SetActive(false);
			if (next.getType == _QUEST_.Get_Type.Coin)
			{
				m_Coin.text = next.getValue.ToString();
				m_CoinObj.SetActive(true);
			}
			else if (next.getType == _QUEST_.Get_Type.Character)
			{
				m_CharObj.SetActive(true);
				TalvoviaTool.GetHead(m_Head, (uint)next.getValue);
				_CHARACTER_ character = XmlData<uint, _CHARACTER_>.GetData((uint)next.getValue);
				// When there is no character data, the sprite left from an earlier call stays but
				// is still shown.
				if (character != null) m_HeadBg.sprite = character.isBoss ? m_BossHeadBg : m_CharHeadBg;
				m_HeadBg.gameObject.SetActive(true);
			}
			else if (next.getType == _QUEST_.Get_Type.Ticket)
			{
				m_TicketObj.SetActive(true);
				m_Ticket.text = next.getValue.ToString();
			}
		}
		else if (cur != null)
		{
			// With no next tier, cur is shown as full, with the done label and no button.
			m_AchieveName.text = cur.name[GameMainObj.GetLanguage];
			m_Value.text = cur.need + "/" + cur.need;
			m_Bar.fillAmount = 1f;
			m_HeadBg.gameObject.SetActive(false);
			m_UndoneText.gameObject.SetActive(false);
			m_DoneText.gameObject.SetActive(true);
			m_GetBtn.SetActive(false);
			m_CoinObj.SetActive(false);
			m_CharObj.SetActive(false);
			m_TicketObj.SetActive(false);
		}
		else
		{
			// In this case the name and value texts keep whatever an earlier SetData call left in
			// them.
			m_HeadBg.gameObject.SetActive(false);
			m_UndoneText.gameObject.SetActive(false);
			m_DoneText.gameObject.SetActive(false);
			m_GetBtn.SetActive(false);
			m_CoinObj.SetActive(false);
			m_CharObj.SetActive(false);
			m_TicketObj.SetActive(false);
		}
	}

	/// <summary>
	/// Follows the quest overload step for step, except that BestIrairabou values go through
	/// TalvoviaTool.BestIrairabouToString.
	/// </summary>
	public void SetData (_ACHIEVE_.Type type)
	{
		IsQuest = false;
		AchieveType = type;
		CanGet = false;
		int value = GData.g_PlayerData.GetAchieveValue(type);
		int finishedIndex = -1;
		DB_ACHIEVE_DONE_DATA done = GData.g_PlayerData.GetAchieveDone(type);
		if (done != null) finishedIndex = done.xml_index;
		if (type == _ACHIEVE_.Type.Score && finishedIndex == -1) finishedIndex = 0;
		_ACHIEVE_ cur = null;
		_ACHIEVE_ next = null;
		_ACHIEVE_.FindByIndex(type, finishedIndex, out cur, out next);
		if (next != null)
		{
			if (type == _ACHIEVE_.Type.BestIrairabou)
			{
				CanGet = value >= next.need;
				// Unlike the other types, the player's own value is shown even after CanGet
				// becomes true.
				m_Value.text = TalvoviaTool.BestIrairabouToString(250, value) + "/" + TalvoviaTool.BestIrairabouToString(250, next.need);
	        	}
			else
			{
				CanGet = value >= next.need;
				m_Value.text = CanGet ? (next.need + "/" + next.need) : (value + "/" + next.need);
			}
			m_Bar.fillAmount = next.need == 0 ? 1f : ((float)value / next.need);
			m_AchieveName.text = next.name[GameMainObj.GetLanguage];
			m_UndoneText.gameObject.SetActive(!CanGet);
			m_DoneText.gameObject.SetActive(false);
			m_GetBtn.SetActive(CanGet);
			m_HeadBg.gameObject.SetActive(false);
			m_CoinObj.SetActive(false);
			m_CharObj.SetActive(false);
			m_TicketObj.SetActive(false);
			if (next.getType == _ACHIEVE_.Get_Type.Coin)
			{
				m_Coin.text = next.getValue.ToString();
				m_CoinObj.SetActive(true);
			}
			else if (next.getType == _ACHIEVE_.Get_Type.Character)
			{
				m_CharObj.SetActive(true);
				TalvoviaTool.GetHead(m_Head, (uint)next.getValue);
				_CHARACTER_ character = XmlData<uint, _CHARACTER_>.GetData((uint)next.getValue);
				if (character != null) m_HeadBg.sprite = character.isBoss ? m_BossHeadBg : m_CharHeadBg;
				m_HeadBg.gameObject.SetActive(true);
			}
			else if (next.getType == _ACHIEVE_.Get_Type.Ticket)
			{
				m_TicketObj.SetActive(true);
				m_Ticket.text = next.getValue.ToString();
			}
		}
		else if (cur != null)
		{
			// In the completed state BestIrairabou shows the player's value against cur.need, not
			// need/need.
			if (type == _ACHIEVE_.Type.BestIrairabou) m_Value.text = TalvoviaTool.BestIrairabouToString(250, value) + "/" + TalvoviaTool.BestIrairabouToString(250, cur.need);
			else m_Value.text = cur.need + "/" + cur.need;
			m_AchieveName.text = cur.name[GameMainObj.GetLanguage];
			m_Bar.fillAmount = 1f;
			m_HeadBg.gameObject.SetActive(false);
			m_UndoneText.gameObject.SetActive(false);
			m_DoneText.gameObject.SetActive(true);
			m_GetBtn.SetActive(false);
			m_CoinObj.SetActive(false);
			m_CharObj.SetActive(false);
			m_TicketObj.SetActive(false);
		}
		else
		{
			m_HeadBg.gameObject.SetActive(false);
			m_UndoneText.gameObject.SetActive(false);
			m_DoneText.gameObject.SetActive(false);
			m_GetBtn.SetActive(false);
			m_CoinObj.SetActive(false);
			m_CharObj.SetActive(false);
			m_TicketObj.SetActive(false);
		}
	}

	public IEnumerator SendQuestDone ()
	{
		// The coroutine stops only if the achievement window exists and is not ready. When there
		// is no window, it carries on.
		if (GeneralWnd<AchieveWnd>.g_Self != null && !GeneralWnd<AchieveWnd>.g_Self.ObjReady) yield break;
		C2B_QuestDone send = new C2B_QuestDone();
		send.type = (int)QuestType;
		// A local check runs before any network traffic. A non-OK result is passed to SendNote and
		// no request is sent.
		RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
		if (r == RESULT.OK)
		{
			// The loading window is created on first use and reused after that.
			if (GeneralWnd<LoadingWnd>.g_Self == null)
			GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
			GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
			// The coroutine polls the result once per frame until it leaves Processing.
			NetworkResult result = NetworkTask.ConnBypass.Send(send);
			while (result.state == NetworkResult.State.Processing) yield return null;
			// Only a failure closes the loading window and shows a tip here.
			if(result.state == NetworkResult.State.Failed)
			{
				GeneralWnd<LoadingWnd>.DestroyWnd();
				TipWnd.Create(TalvoviaTool.GetString(7), null);
			}
		}
		else TalvoviaTool.SendNote(r);
	}

	public IEnumerator SendAchieveDone ()
	{
		// Same flow as SendQuestDone, using the achievement request and AchieveType.
		if (GeneralWnd<AchieveWnd>.g_Self != null && !GeneralWnd<AchieveWnd>.g_Self.ObjReady) yield break;
		C2B_AchieveDone send = new C2B_AchieveDone();
		send.type = (int)AchieveType;
		RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
		if (r == RESULT.OK)
		{
			if (GeneralWnd<LoadingWnd>.g_Self == null)
			GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
			GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
			NetworkResult result = NetworkTask.ConnBypass.Send(send);
			while (result.state == NetworkResult.State.Processing) yield return null;
			if(result.state == NetworkResult.State.Failed)
			{
				GeneralWnd<LoadingWnd>.DestroyWnd();
				TipWnd.Create(TalvoviaTool.GetString(7), null);
			}
		}
		else TalvoviaTool.SendNote(r);
	}

	public void UI_GetBtn ()
	{
		// Does not check CanGet itself. It relies on m_GetBtn being active only when CanGet is
		// true.
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		if (IsQuest) StartCoroutine(SendQuestDone());
		else StartCoroutine(SendAchieveDone());
	}
}
