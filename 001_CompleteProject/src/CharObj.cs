/*
 * Shows one character as a selectable entry: its name, a rotatable 3D model, and at most one
 * action button chosen from whether it is in play, owned, or still to be obtained by gold, ad or
 * achievement. SetData builds the whole view and sets Xid, Refresh rebuilds it for the same Xid,
 * and Update ticks the ad countdown while SetData has armed it. Each action button opens a
 * confirmation, then starts a coroutine that checks the request locally with CheckActionTask,
 * shows the shared loading window, sends it and polls until it is no longer processing. Particle
 * materials come from a static per-source cache shared by all instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

using Jalbevo;


public class CharObj : GeneralObj
{
	public Text		m_CharName;
	public Transform	m_CharTransform;

	public Text		m_PlayingText;
	public Text		m_WaitText;
	public Text		m_CoinNum;
	public Text		m_ADNum;
	public Text		m_AchieveText;

	public GameObject	m_PlayingBtn;
	public GameObject	m_WaitBtn;
	public GameObject	m_CoinBtn;
	public GameObject	m_ADBtn;
	public GameObject	m_AchieveBtn;

	public GameObject	m_BossBase;
	public GameObject	m_ModelDragObj;
	public Transform	m_ModelTransform;

	/// <summary>
	/// Set by SetData for ad-obtained characters; Update then rewrites the countdown every frame
	/// until the reset time passes, writes the usage text once and clears it.
	/// </summary>
	bool			m_RefreshAdNum;

	/// <summary>
	/// Instance currently shown under m_CharTransform; SetData destroys and replaces it on every
	/// call.
	/// </summary>
	public GameObject	Model { get; private set; }

	// =================================================================

	public uint Xid { get; private set; }

	// =================================================================

	public override void RefreshTextSelf()
	{
		// Base text refresh runs first, then the fixed labels and the name are re-read in the
		// current language, so a language switch updates this entry.
		base.RefreshTextSelf();

		TalvoviaTool.GetString(m_PlayingText, 57);
		TalvoviaTool.GetString(m_WaitText, 58);
		TalvoviaTool.GetString(m_AchieveText, 204);
		
		m_CharName.text	= XmlData<uint, _CHARACTER_>.GetData(Xid).name[GameMainObj.GetLanguage];
	}

	public override void Refresh()
	{
		base.Refresh();
		
		_CHARACTER_ data = XmlData<uint, _CHARACTER_>.GetData(Xid);
		if(data == null) return;
		Animation modelAni = Model.GetComponent<Animation>();
		
		// Rebuilds with the current drag state, and lets the model animate only if the character
		// is owned.
		SetData(data, m_ModelDragObj.activeInHierarchy, GData.g_PlayerData.HaveCharacter(Xid));
	}

	protected override void Update()
	{
		base.Update();
		if(m_RefreshAdNum)
		{
			System.TimeSpan delta =
				GData.g_PlayerData.GetAccountData.character_ad_reset - GData.g_PlayerData.GetTime();
			if(delta > System.TimeSpan.Zero)
			{
				// Hours include whole days, so the countdown can pass 24: 1 day 3 h 5 min 9 s
				// gives 3 + 1*24 = 27, then "05" and "09", shown as "27:05:09".
				m_ADNum.text = (delta.Hours + delta.Days * 24 < 10 ? "0" + (delta.Hours + delta.Days * 24) : (delta.Hours + delta.Days * 24).ToString()) + ":" +
					(delta.Minutes < 10 ? "0" + delta.Minutes : delta.Minutes.ToString()) + ":" +
					(delta.Seconds < 10 ? "0" + delta.Seconds : delta.Seconds.ToString());
			}
			else
			{
				_CHARACTER_ data = XmlData<uint, _CHARACTER_>.GetData(Xid);
				// Once the reset time is reached, shows GetCharacterAdTimes over getValue, e.g.
				// "2/5".
				if(data != null) m_ADNum.text =
					  GData.g_PlayerData.GetCharacterAdTimes(data.id) + "/"
					+ data.getValue;

				m_RefreshAdNum = false;
			}
		}
	}

	// =====================

	public void SetData(_CHARACTER_ data, bool canDrag, bool modelPlayAni)
	{
		// Drag is applied before the null check, so it takes effect even when data is null.
		m_ModelDragObj.SetActive(canDrag);
		if(data == null) return;

		Xid = data.id;
		m_CharName.text	= data.name[GameMainObj.GetLanguage];

		// All buttons are hidden, then at most one is shown, in priority order playing, owned,
		// gold, ad, achievement; a getType matching none leaves all hidden.
		m_PlayingBtn.SetActive(false);
		m_WaitBtn.SetActive(false);
		m_CoinBtn.SetActive(false);
		m_ADBtn.SetActive(false);
		m_AchieveBtn.SetActive(false);
		m_BossBase.SetActive(data.isBoss);

		// Bosses and normal characters are in play through separate player-data checks.
		bool isPlaying =
			(data.isBoss && GData.g_PlayerData.IsPlayBoss(data.id)) ||
			(!data.isBoss && GData.g_PlayerData.IsPlayCharacter(data.id));
		if(isPlaying)
		{
			m_PlayingBtn.SetActive(true);
		}
		else if(GData.g_PlayerData.HaveCharacter(data.id))
		{
			m_WaitBtn.SetActive(true);
		}
		else if(data.getType == _CHARACTER_.CHAR_GET_TYPE.Gold)
		{
			m_CoinNum.text = data.getValue.ToString();
			m_CoinBtn.SetActive(true);
		}
		else if(data.getType == _CHARACTER_.CHAR_GET_TYPE.AD)
		{
			// Arms the countdown in Update; it is never cleared here when the same entry is later
			// set to another character.
			m_RefreshAdNum = true;
			m_ADBtn.SetActive(true);
		}
		else if(data.getType == _CHARACTER_.CHAR_GET_TYPE.Achieve)
		{
			m_AchieveBtn.SetActive(true);
		}


		// 設置模型.
		Destroy(Model);
		// Model is loaded by the data's resource path and parented to m_CharTransform, then reset
		// to local origin and scaled by ui_scale.
		Model = Instantiate(
			GameMainObj.Load<GameObject>(data.model),
			m_CharTransform);
		Model.transform.localPosition = Vector3.zero;
		Model.transform.localScale = Vector3.one * data.ui_scale;
		Model.transform.localRotation = new Quaternion(0, 180, 0, 0);
		// Layer is copied so the model is drawn by whichever cameras draw the character slot.
		TalvoviaTool.SetLayerRecursively(Model, m_CharTransform.gameObject.layer);

		Renderer[]	modelRenderer	= Model.GetComponentsInChildren<Renderer>();
		WaitAnimation waitAni		= Model.GetComponent<WaitAnimation>();
		if(waitAni != null)
		{
			foreach(Renderer r in modelRenderer)
			{
				// Every renderer gets a single material: the normal one if owned, the dark one
				// otherwise.
				r.sharedMaterials = new Material[] {
					GData.g_PlayerData.HaveCharacter(data.id) ? waitAni.m_NormalMaterial : waitAni.m_DarkMaterial
				};
			}
			if(!modelPlayAni) waitAni.SetStop();
		}


		// 顯示效果.
		if(isPlaying && m_PlayPar == null)
		{
			// Created only on the first build while in play, offset 1000 units along -z from
			// m_ParticleTransform. Its renderers use cached copies from GetMaterial with
			// renderQueue one above the model's normal material, so it draws after the model.
			m_PlayPar = Instantiate(Resources.Load<ParticleSystem>("Partical/2017/2017"));
			TalvoviaTool.SetLayerRecursively(m_PlayPar.gameObject, gameObject.layer);
			m_PlayPar.transform.parent = m_ParticleTransform;
			m_PlayPar.transform.localPosition = Vector3.back * 1000;
			foreach(Renderer r in m_PlayPar.GetComponentsInChildren<Renderer>())
			{
				if(r.sharedMaterial == null) continue;
				r.sharedMaterial = GetMaterial(r.sharedMaterial);
				r.sharedMaterial.renderQueue = waitAni.m_NormalMaterial.renderQueue + 1;
			}
		}
		else if(!isPlaying && m_PlayPar != null)
		{
			// Leaving the in-play state removes the effect.
			Destroy(m_PlayPar.gameObject);
		}

		if(isPlaying && m_PlayPar2 == null)
		{
			m_PlayPar2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2018/2018"));
			TalvoviaTool.SetLayerRecursively(m_PlayPar2.gameObject, gameObject.layer);
			m_PlayPar2.transform.parent = m_ParticleTransform;
			m_PlayPar2.transform.localPosition = Vector3.zero;
			foreach(Renderer r in m_PlayPar2.GetComponentsInChildren<Renderer>())
			{
				if(r.sharedMaterial == null) continue;
				r.sharedMaterial = GetMaterial(r.sharedMaterial);
				// This second effect sits at the origin and draws one queue step before the model
				// material.
				r.sharedMaterial.renderQueue = waitAni.m_NormalMaterial.renderQueue - 1;
			}
		}
		else if(!isPlaying && m_PlayPar2 != null)
		{
			Destroy(m_PlayPar2.gameObject);
		}
	}

	/// <summary>
	/// Plays a rewarded video with Unity Ads and, only if it finishes, sends the character-ad
	/// request; not-ready, skipped and failed each give their own tip.
	/// </summary>
	IEnumerator SendCharacterAd()
	{
		if(!Advertisement.IsReady("rewardedVideo")) {
			TipWnd.Create(TalvoviaTool.GetString(91));
			yield break;
		}

		// 檢查條件.
		C2B_CharacterAd send	= new C2B_CharacterAd();
		send.xid				= Xid;
		
		RESULT result			= CheckActionTask.Check(GData.g_PlayerData, send);
		if(result != RESULT.SUCCESS)
		{
			TalvoviaTool.SendNote(result);
			yield break;
		}

		// 領取.
		bool bDone = false;
		// Read only after bDone is set by the callback, so the default never decides the outcome
		// on its own.
		ShowResult adResult = ShowResult.Failed;
		ShowOptions options = new ShowOptions() {
			resultCallback = status =>
			{
				bDone = true;
				adResult = status;
			}
		};
		// The callback only records the status; the loop below yields one frame at a time until it
		// fires.
		Advertisement.Show("rewardedVideo", options);

		while(!bDone) yield return null;

		switch(adResult)
		{
			case ShowResult.Finished:
				// Creates the loading window once if no instance exists, then shows it during the
				// request.
				if(GeneralWnd<LoadingWnd>.g_Self == null)GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
				GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
				NetworkResult r = NetworkTask.ConnBypass.Send(send);

				while(r.state == NetworkResult.State.Processing) yield return null;

				// Loading window is closed before any failure tip is shown.
				GeneralWnd<LoadingWnd>.DestroyWnd();

				if(r.state == NetworkResult.State.Failed)
					TipWnd.Create(TalvoviaTool.GetString(7));
				break;
			case ShowResult.Skipped:
				TipWnd.Create(TalvoviaTool.GetString(92));
				break;
			case ShowResult.Failed:
				TipWnd.Create(TalvoviaTool.GetString(93));
				break;
		}
	}

	/// <summary>
	/// Same check, loading and send sequence as the ad request, for buying with gold.
	/// </summary>
	public IEnumerator SendBuyCharacter()
	{
		C2B_BuyCharacter send	= new C2B_BuyCharacter();
		send.xid				= Xid;
		RESULT result			= CheckActionTask.Check(GData.g_PlayerData, send);
		if(result != RESULT.SUCCESS)
		{
			TalvoviaTool.SendNote(result);
			yield break;
		}

		if(GeneralWnd<LoadingWnd>.g_Self == null)GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
		NetworkResult r = NetworkTask.ConnBypass.Send(send);

		while(r.state == NetworkResult.State.Processing) yield return null;

		GeneralWnd<LoadingWnd>.DestroyWnd();

		if(r.state == NetworkResult.State.Failed)
			TipWnd.Create(TalvoviaTool.GetString(7));
	}

	#region UI Call Function
	public void UI_SelectBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

		if(GeneralWnd<CharWnd>.g_Self != null)
		{
			// Selection is forwarded only while a CharWnd is open; otherwise only the sound plays.
			GeneralWnd<CharWnd>.g_Self.SelectObj(Xid);
		}
	}

	public void UI_PlayingBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
	}

	public void UI_WaitBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		_CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
		if(charXml == null) return;

		// Confirmation text includes the name; on yes, bosses send SetPlayBoss and others
		// SetPlayCharacter.
		YesNoWnd.Create(string.Format(TalvoviaTool.GetString(73), charXml.name[GameMainObj.GetLanguage]),
			() =>
			{
				if(charXml.isBoss)
					StartCoroutine(SetPlayBoss());
				else
					StartCoroutine(SetPlayCharacter());
			});
	}

	#region 撥放對戰動畫
	/// <summary>
	/// Request to put this boss into play; sent only when CheckActionTask returns SUCCESS.
	/// </summary>
	IEnumerator SetPlayBoss()
	{
		C2B_SetPlayBoss send	= new C2B_SetPlayBoss();
		send.xid				= Xid;
		RESULT result			= CheckActionTask.Check(GData.g_PlayerData, send);
		if(result != RESULT.SUCCESS){
			TalvoviaTool.SendNote(result);
			yield break;
		}

		if(GeneralWnd<LoadingWnd>.g_Self == null)GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
		NetworkResult r = NetworkTask.ConnBypass.Send(send);

		while(r.state == NetworkResult.State.Processing) yield return null;

		GeneralWnd<LoadingWnd>.DestroyWnd();

		if(r.state == NetworkResult.State.Failed)
			TipWnd.Create(TalvoviaTool.GetString(7));
	}
	 
	/// <summary>
	/// Request to put this normal character into play, same sequence as for bosses.
	/// </summary>
	IEnumerator SetPlayCharacter()
	{
		C2B_SetPlayCharacter send	= new C2B_SetPlayCharacter();
		send.xid					= Xid;
		RESULT result				= CheckActionTask.Check(GData.g_PlayerData, send);
		if(result != RESULT.SUCCESS){
			TalvoviaTool.SendNote(result);
			yield break;
		}

		if(GeneralWnd<LoadingWnd>.g_Self == null)GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
		NetworkResult r = NetworkTask.ConnBypass.Send(send);

		while(r.state == NetworkResult.State.Processing) yield return null;
		
		GeneralWnd<LoadingWnd>.DestroyWnd();

		if(r.state == NetworkResult.State.Failed)
			TipWnd.Create(TalvoviaTool.GetString(7));
	}
	#endregion

	public void UI_CoinBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		_CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
		if(charXml == null) return;
		// Confirmation text carries the price and name; buying starts only on yes.
		YesNoWnd.Create(string.Format(TalvoviaTool.GetString(96),
			charXml.getValue,
			charXml.name[GameMainObj.GetLanguage]),
			() =>
			{
				StartCoroutine(SendBuyCharacter()); // 請求購買角色.
			});
	}

	public void UI_ADBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

		// While the reset time is still ahead, the tap only plays the sound.
		if(GData.g_PlayerData.GetAccountData.character_ad_reset > GData.g_PlayerData.GetTime()) {
			return;
		}

		YesNoWnd.Create(TalvoviaTool.GetString(90),
			() =>
			{
				StartCoroutine(SendCharacterAd());
			});
	}

	public void UI_AchieveBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		_CHARACTER_ data = XmlData<uint, _CHARACTER_>.GetData(Xid);
		if(data != null && data.getType == _CHARACTER_.CHAR_GET_TYPE.Achieve)
		{
			// Finds the first achievement whose reward is this character and shows its progress
			// clamped to need, e.g. value 7, need 5 gives "5/5"; if none matches, a fallback tip
			// is shown.
			foreach(_ACHIEVE_ achieveData in XmlData<Tuple<_ACHIEVE_.Type, int>, _ACHIEVE_>.All)
			{
				if(achieveData.getType == _ACHIEVE_.Get_Type.Character &&
					achieveData.getValue == data.id)
				{
					TipWnd.Create(string.Format(TalvoviaTool.GetString(156),
						achieveData.name[GameMainObj.GetLanguage],
						Mathf.Min(GData.g_PlayerData.GetAchieveValue(achieveData.type), achieveData.need) + "/" + achieveData.need));
					return;
				}
			}
			TipWnd.Create(TalvoviaTool.GetString(205));
		}
	}

	public void UI_ModelDrag(PointerEventData eventData)
	{
		// Rotation is scaled to screen width: a 108-pixel leftward drag on a 1080-pixel screen
		// gives 108*1000/1080 = 100 degrees about Y.
		float r = -eventData.delta.x * 1000 / Screen.width;
		m_ModelTransform.Rotate(new Vector3(0, r, 0));
	}
	#endregion

	#region 金色光效
	public RectTransform  m_ParticleTransform	= null;

	protected ParticleSystem m_PlayPar = null;
	protected ParticleSystem m_PlayPar2 = null;
	#endregion

	/// <summary>
	/// Shared by every instance: one copied material per source material, kept for the life of the
	/// program, so renderQueue changes never touch the source asset.
	/// </summary>
	protected static Dictionary<Material, Material> g_Mats = new Dictionary<Material, Material>();
	protected static Material GetMaterial(Material src)
	{
		Material result;
		if(!g_Mats.TryGetValue(src, out result)) g_Mats.Add(src, result = new Material(src));
		return result;
	}

}
