/*
 * Drives a window with two pages, quests (page 0) and achievements (page 1), switched by SetPage.
 * Each switch stops running coroutines and destroys the old entries. Page 0 also rebuilds an
 * activity progress bar with tick marks, labels and coin or ticket icons, then entries are spawned
 * one per frame; ObjReady stays false while that runs. RefreshSchedule animates the bar from the
 * shown activity value up to the account's value, dimming reached reward icons. The Refresh*Obj
 * and UI_Scroll* methods re-sort entries and deactivate those outside the visible band.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Jalbevo;

public class AchieveWnd : GeneralWnd<AchieveWnd>
{
	public Text[] m_Title0;
	public Text[] m_Title1;
	public GameObject[] m_Head, m_HeadBtn;
	public GameObject[] m_Page;
	public ScrollRect[] m_Scroll;
	public VerticalLayoutGroup[] m_VerticalLayout;
	public ScrollRect m_QuestScrollRect, m_AchieveScrollRect;
	public Text m_Text;
	public Image m_Bar;
	public Text m_TagText_Start, m_TagText_Final, m_TagText_Result;
	public GameObject m_Tag;
	public Image m_TagCoin, m_TagTicket;
	public Transform m_TagTransform;
	public Transform m_TagIconTransform;
	public Transform m_TagTextTransform;
	public GameObject m_GetCoinPartical;
	public GameObject m_GetTicketPartical;
	public GameObject[] m_RedDot_Quest;
	public GameObject[] m_RedDot_Achieve;

	/// <summary>
	/// Entries keyed by type; filled by the Create*Objs coroutines and emptied by SetPage.
	/// </summary>
	Dictionary<_QUEST_.Type, AchieveObj> m_QuestObjs = new Dictionary<_QUEST_.Type, AchieveObj>();
	Dictionary<_ACHIEVE_.Type, AchieveObj> m_AchieveObjs = new Dictionary<_ACHIEVE_.Type, AchieveObj>();
	/// <summary>
	/// Every clone made for the progress bar, so SetPage can destroy them all when page 0 is
	/// rebuilt.
	/// </summary>
	List<GameObject> m_ScheduleClones = new List<GameObject>();

	/// <summary>
	/// Reward icons keyed by their need value, so RefreshScheduleCo can find the icon when the
	/// counter reaches that value.
	/// </summary>
	Dictionary<int, Image> m_ScheduleCoins = new Dictionary<int, Image>();
	Dictionary<int, Image> m_ScheduleTickets = new Dictionary<int, Image>();

	/// <summary>
	/// Activity value the bar currently shows; RefreshScheduleCo advances it one unit at a time
	/// toward the account value.
	/// </summary>
	int NowScheduleActive
	{
		get;
		set;
	}

	public int NowPage
	{
		get;
		private set;
	}

	/// <summary>
	/// False while a creation or schedule coroutine is running.
	/// </summary>
	public bool ObjReady
	{
		get;
		private set;
	}

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();

		for (int i = 0; i < m_Title0.Length; i++)
		{
			m_Title0[i].GetString(208);
			m_Title1[i].GetString(117);
		}
		m_Text.GetString(221);
	}

	/// <summary>
	/// Runs only on the quest page, and only when the account value differs from the shown value.
	/// </summary>
	public void RefreshSchedule(int activeAddCoin, int activeAddTicket)
	{
		if (NowPage != 0)
			return;

		if (GData.g_PlayerData.GetAccountData.quest_active == NowScheduleActive)
			return;

		StartCoroutine(RefreshScheduleCo(activeAddCoin, activeAddTicket));
	}

	IEnumerator RefreshScheduleCo(int activeAddCoin, int activeAddTicket)
	{
		ObjReady = false;
		// The largest need among all activity rows is the value at which the bar is full.
		int maxNeed = XmlData<uint, _QUEST_ACTIVE_>.All.Max(d =>
		{
			return d.need;
		});
		const float K_TIME = 0.5f;
		// Example: shown 2, account 5, maxNeed 10, bar at 0.2 gives addActive 3, target 0.5, 0.1
		// fill per step and 0.5/3 seconds per step.
		int addActive = GData.g_PlayerData.GetAccountData.quest_active - NowScheduleActive;
		float targetFillAmount = GData.g_PlayerData.GetAccountData.quest_active / (float)maxNeed;
		float perFillAmount = (targetFillAmount - m_Bar.fillAmount) / addActive;

		float t_total = K_TIME;
		float t_per = t_total / addActive;
		while (NowScheduleActive < GData.g_PlayerData.GetAccountData.quest_active)
		{
			float t0 = Time.time;
			float amount0 = m_Bar.fillAmount;
			// Interpolates one step's share over t_per seconds; the yield comes before the
			// assignment, so the first update happens on the next frame.
			for (float t = t0; t - t0 < t_per; t = Time.time)
			{
				yield return null;
				m_Bar.fillAmount = amount0 + perFillAmount * ((t - t0) / t_per);
			}
			++NowScheduleActive;
			m_TagText_Result.text = Mathf.Min(NowScheduleActive, maxNeed) + "/" + maxNeed;
			Image addCoin;
			// An icon exists only if a reward row's need equals the new counter value.
			if (m_ScheduleCoins.TryGetValue(NowScheduleActive, out addCoin))
			{
				addCoin.color = new Color32(0x5a, 0x5a, 0x5a, 0xff);
				GameObject partical = Instantiate(m_GetCoinPartical, addCoin.transform);
				partical.transform.localPosition = new Vector3(0, 0, -500);
			}
			Image addTicket;
			if (m_ScheduleTickets.TryGetValue(NowScheduleActive, out addTicket))
			{
				addTicket.color = new Color32(0x5a, 0x5a, 0x5a, 0xff);
				GameObject partical = Instantiate(m_GetTicketPartical, addTicket.transform);
				partical.transform.localPosition = new Vector3(0, 0, -500);
			}
		}
		// Each step ends slightly short of its share because the last assignment uses a time below
		// t_per, so this sets the exact target.
		m_Bar.fillAmount = targetFillAmount;

		yield return new WaitForSeconds(K_TIME);

		// The tip is chosen by which rewards are positive; when both are zero, no tip is shown.
		if (activeAddCoin > 0 && activeAddTicket > 0)
		{
			TipWnd.Create(string.Format(223u.GetString(), activeAddCoin, activeAddTicket, GData.g_PlayerData.GetAccountData.ticket), null);
		}
		else if (activeAddCoin > 0)
		{
			TipWnd.Create(string.Format(134u.GetString(), activeAddCoin), null);
		}
		else if (activeAddTicket > 0)
		{
			TipWnd.Create(string.Format(222u.GetString(), activeAddTicket, GData.g_PlayerData.GetAccountData.ticket), null);
		}

		ObjReady = true;
	}

	public void RefreshQuestObj()
	{
		foreach (var item in m_QuestObjs.Values)
		{
			item.SetData(item.QuestType);
		}

		// Sorting by !CanGet puts claimable entries first (false orders before true), then by
		// type. Moving each unclaimable entry to the end in that order keeps claimable ones on top
		// and the rest in type order below them.
		foreach (var item in m_QuestObjs.Values.OrderBy(o => !o.CanGet).ThenBy(o => o.QuestType))
		{
			if (!item.CanGet)
				item.transform.SetAsLastSibling();
		}

		RefreshRedDot();

		// Waits one frame so the layout has placed the reordered entries before the culling reads
		// their positions.
		StartCoroutine(DelayScollQuest());
	}

	IEnumerator DelayScollQuest()
	{
		yield return null;
		UI_ScrollQuest(m_QuestScrollRect.normalizedPosition);
	}

	public void RefreshAchieveObj()
	{
		foreach (var item in m_AchieveObjs.Values)
		{
			item.SetData(item.AchieveType);
		}

		foreach (var item in m_AchieveObjs.Values.OrderBy(o => !o.CanGet).ThenBy(o => o.AchieveType))
		{
			if (!item.CanGet)
				item.transform.SetAsLastSibling();
		}

		RefreshRedDot();

		StartCoroutine(DelayScollAchieve());
	}

	IEnumerator DelayScollAchieve()
	{
		yield return null;
		UI_ScrollAchieve(m_AchieveScrollRect.normalizedPosition);
	}

	void RefreshRedDot()
	{
		bool showQuest = MainWnd.RedDot_Quest();
		foreach (var item in m_RedDot_Quest)
		{
			item.SetActive(showQuest);
		}

		bool showAchieve = MainWnd.RedDot_Achieve();
		foreach (var item in m_RedDot_Achieve)
		{
			item.SetActive(showAchieve);
		}
	}

	protected override void Start()
	{
		base.Start();

		// The templates stay hidden; SetPage activates each clone on its own.
		m_Tag.gameObject.SetActive(false);
		m_TagCoin.gameObject.SetActive(false);
		m_TagTicket.gameObject.SetActive(false);

		SetPage(0);

		RefreshRedDot();
	}

	IEnumerator CreateQuestObjs()
	{
		ObjReady = false;
		// Entries are created in ascending type order and reordered afterwards.
		foreach (var type in _QUEST_.g_TypeOrder.OrderBy(o => o))
		{
			var obj = GeneralObj.CreateObj<AchieveObj>(m_VerticalLayout[0].gameObject.transform, "ResGUI/AchieveWnd/AchieveObj");
			obj.SetData(type);
			m_QuestObjs.Add(type, obj);
		}

		foreach (var item in m_QuestObjs.Values.OrderBy(o => !o.CanGet).ThenBy(o => o.QuestType))
		{
			if (!item.CanGet)
				item.transform.SetAsLastSibling();

			// Reveals one entry per frame; ObjReady turns true only after the last one.
			item.ObjShow(true);
			yield return null;
		}
		ObjReady = true;
	}

	IEnumerator CreateAchieveObjs()
	{
		ObjReady = false;
		foreach (var type in _ACHIEVE_.g_TypeOrder.OrderBy(o => o))
		{
			var obj = GeneralObj.CreateObj<AchieveObj>(m_VerticalLayout[1].gameObject.transform, "ResGUI/AchieveWnd/AchieveObj");
			obj.SetData(type);
			m_AchieveObjs.Add(type, obj);
		}

		foreach (var item in m_AchieveObjs.Values.OrderBy(o => !o.CanGet).ThenBy(o => o.AchieveType))
		{
			if (!item.CanGet)
				item.transform.SetAsLastSibling();

			item.ObjShow(true);
			yield return null;
		}
		ObjReady = true;
	}

	void SetPage(int page)
	{
		NowPage = page;

		// Loops over m_Page.Length, so m_Head and m_HeadBtn need at least that many elements.
		for (int i = 0; i < m_Page.Length; i++)
		{
			m_Head[i].SetActive(i == page);
			m_HeadBtn[i].SetActive(i != page);
			m_Page[i].SetActive(i == page);
		}

		// Stops any creation or bar animation before the entries and icons it uses are destroyed.
		StopAllCoroutines();

		foreach (var item in m_QuestObjs.Values)
		{
			Destroy(item.gameObject);
		}
		m_QuestObjs.Clear();

		foreach (var item in m_AchieveObjs.Values)
		{
			Destroy(item.gameObject);
		}
		m_AchieveObjs.Clear();

		switch (page)
		{
			case 0:
				{
					foreach (var item in m_ScheduleClones)
					{
						Destroy(item);
					}
					m_ScheduleClones.Clear();
					foreach (var item in m_ScheduleCoins.Values)
					{
						Destroy(item.gameObject);
					}
					m_ScheduleCoins.Clear();
					foreach (var item in m_ScheduleTickets.Values)
					{
						Destroy(item.gameObject);
					}
					m_ScheduleTickets.Clear();

					int maxNeed = XmlData<uint, _QUEST_ACTIVE_>.All.Max(d =>
					{
						return d.need;
					});
					NowScheduleActive = GData.g_PlayerData.GetAccountData.quest_active;
					m_TagText_Start.text = "0";
					m_TagText_Final.text = maxNeed.ToString();

					foreach (var item in XmlData<uint, _QUEST_ACTIVE_>.All)
					{
						// Offset is the fraction need/maxNeed of the span from the start label to
						// the final label; only x is used. For example, need 5 of 10 lands
						// halfway.
						Vector3 targetPos = (m_TagText_Final.transform.position - m_TagText_Start.transform.position) * item.need / maxNeed;
						// No tick is drawn at the maximum, where the final label already sits; a
						// text label is still cloned for it.
						if (item.need < maxNeed)
						{
							GameObject tag = Instantiate(m_Tag);
							tag.SetActive(true);
							tag.transform.SetParent(m_TagTransform);
							tag.transform.position = new Vector3(m_TagText_Start.transform.position.x, m_Tag.transform.position.y, m_Tag.transform.position.z) + new Vector3(targetPos.x, 0, 0);
							m_ScheduleClones.Add(tag);
						}

						GameObject tagText = Instantiate(m_TagText_Start.gameObject);
						tagText.GetComponent<Text>().text = item.need.ToString();
						tagText.SetActive(true);
						tagText.transform.SetParent(m_TagTextTransform);
						tagText.transform.position = new Vector3(m_TagText_Start.transform.position.x, m_TagText_Start.transform.position.y, m_TagText_Start.transform.position.z) + new Vector3(targetPos.x, 0, 0);
						m_ScheduleClones.Add(tagText);

						if (item.getType == _QUEST_ACTIVE_.Get_Type.Coin)
						{
							Image tagIcon = Instantiate(m_TagCoin);
							tagIcon.gameObject.SetActive(true);
							tagIcon.transform.SetParent(m_TagIconTransform);
							tagIcon.transform.position = new Vector3(m_TagText_Start.transform.position.x, m_TagCoin.transform.position.y, m_TagCoin.transform.position.z) + new Vector3(targetPos.x, 0, 0);
							// White while not yet reached, grey once the shown value has reached
							// this need.
							tagIcon.color = item.need > NowScheduleActive ? new Color32(0xff, 0xff, 0xff, 0xff) : new Color32(0x5a, 0x5a, 0x5a, 0xff);
							m_ScheduleClones.Add(tagIcon.gameObject);
							// Dictionary.Add throws if two coin rows share a need value.
							m_ScheduleCoins.Add(item.need, tagIcon);
						}
						else if (item.getType == _QUEST_ACTIVE_.Get_Type.Ticket)
						{
							Image tagIcon = Instantiate(m_TagTicket);
							tagIcon.gameObject.SetActive(true);
							tagIcon.transform.SetParent(m_TagIconTransform);
							tagIcon.transform.position = new Vector3(m_TagText_Start.transform.position.x, m_TagTicket.transform.position.y, m_TagTicket.transform.position.z) + new Vector3(targetPos.x, 0, 0);
							tagIcon.color = item.need > NowScheduleActive ? new Color32(0xff, 0xff, 0xff, 0xff) : new Color32(0x5a, 0x5a, 0x5a, 0xff);
							m_ScheduleClones.Add(tagIcon.gameObject);
							m_ScheduleTickets.Add(item.need, tagIcon);
						}
					}

					// The fill is clamped so values above maxNeed still show a full bar.
					m_Bar.fillAmount = Mathf.Min(NowScheduleActive, maxNeed) / (float)maxNeed;
					m_TagText_Result.text = Mathf.Min(NowScheduleActive, maxNeed) + "/" + maxNeed;

					StartCoroutine(CreateQuestObjs());
				}
				break;
			case 1:
				{
					StartCoroutine(CreateAchieveObjs());
				}
				break;
		}
	}

	public void UI_CloseBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
		DestroyWnd();
	}

	public void UI_HeadBtn(int page)
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		SetPage(page);
	}

	public void UI_ScrollQuest(Vector2 value)
	{
		var r = m_Scroll[0].transform as RectTransform;
		// With value.y at 1 (the top), upperBound is 40; at 0 it moves down by the content height
		// minus the viewport height. Entries whose local y falls in the band from upperBound down
		// to lowerBound stay active.
		float upperBound = (m_VerticalLayout[0].preferredHeight - r.sizeDelta.y) * (value.y - 1) + 40f;
		float lowerBound = upperBound - r.sizeDelta.y - 74f;
		foreach (var item in m_QuestObjs.Values)
		{
			item.SetActive(item.transform.localPosition.y >= lowerBound && item.transform.localPosition.y <= upperBound);
		}
	}

	public void UI_ScrollAchieve(Vector2 value)
	{
		var r = m_Scroll[1].transform as RectTransform;
		// Same band calculation as the quest page, using the second scroll view and layout.
		float upperBound = (m_VerticalLayout[1].preferredHeight - r.sizeDelta.y) * (value.y - 1) + 40f;
		float lowerBound = upperBound - r.sizeDelta.y - 74f;
		foreach (var item in m_AchieveObjs.Values)
		{
			item.SetActive(item.transform.localPosition.y >= lowerBound && item.transform.localPosition.y <= upperBound);
		}
	}
}
