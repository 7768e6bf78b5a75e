/*
 * Runs a loading screen with two character models, rotating tips and a progress percentage. Ini
 * spawns one model under each of two anchors, playing its run clip. The first model comes from the
 * account's play_character and the second from play_boss, or from a random pick of three fixed ids
 * when the value is zero or unavailable. Start and Update share two timestamps: one changes the
 * tip every 5 seconds and the other sets the mesh spin angle. LateUpdate copies the main camera's
 * viewport each frame, and GetTip filters tips by Stage.
 */
using UnityEngine;
using System.Collections.Generic;
using Jalbevo;
using TMPro;
using UnityEngine.UI;

public class Loading : GeneralWnd<Loading>
{
	public Text m_LoadingText;
	public Text m_Tips;
	public MeshRenderer m_Mesh;

	public Camera m_UICamera;
	public Camera m_SceneCamera;

	public Transform m_Character1;
	public Transform m_Character2;

	private uint NowXid{get;set;}
	private float startTime;
	private float m_StartTime2;

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		// SetProgress writes to the same label, so whichever of the two runs last decides what is
		// shown.
		BantimeTool.GetString(m_LoadingText, 27);
	}

	protected override void Ini ()
	{
		base.Ini ();
        uint nCharacterID = 1002;

        // A non-zero play_character on the account wins; otherwise GetRandomInt(3) indexes the
        // three-element array and must return 0 to 2.
        if (GData.g_PlayerData != null
            && GData.g_PlayerData.GetAccountData != null
            && GData.g_PlayerData.GetAccountData.play_character != 0)
        {
            nCharacterID = GData.g_PlayerData.GetAccountData.play_character;
        }
        else
        {
            uint[] cids = { 1002, 1003, 1004 };
			nCharacterID = cids[Jalbevo.Utility.GetRandomInt(3)];
        }

		// A missing table entry or a missing model asset skips spawning, leaving the anchor empty.
		_CHARACTER_ data = XmlData<uint,_CHARACTER_>.GetData (nCharacterID);
		if (data != null)
		{
			GameObject res = GameMainObj.Load<GameObject>(data.model);
			if (res != null)
			{
				GameObject go = Instantiate(res);
				// Giving every child the anchor's layer makes the whole model render with the
				// camera that draws that anchor.
				BantimeTool.SetLayerRecursively(go, m_Character1.gameObject.layer);
				go.transform.parent = m_Character1;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				// Uniform scale from the table, e.g. scene_scale 1.5 gives (1.5, 1.5, 1.5).
				go.transform.localScale = Vector3.one * data.scene_scale;
				go.GetComponent<WaitAnimation>().SetCountry(0);
				// WaitAnimation is turned off after SetCountry(0), so only the run01 clip started
				// next drives the model.
				go.GetComponent<WaitAnimation>().enabled = false;
				go.GetComponent<Animation>().Play("run01");
				go.GetComponent<Animation>().playAutomatically = false;
			}
		}

		// Same selection for the second anchor, reusing nCharacterID and data with play_boss and a
		// different fixed list.
		if (GData.g_PlayerData != null
			&& GData.g_PlayerData.GetAccountData != null
			&& GData.g_PlayerData.GetAccountData.play_boss != 0)
		{
			nCharacterID = GData.g_PlayerData.GetAccountData.play_boss;
		}
		else
		{
			uint[] cids = { 102, 103, 106 };
			nCharacterID = cids[Jalbevo.Utility.GetRandomInt(3)];
		}

		data = XmlData<uint,_CHARACTER_>.GetData (nCharacterID);
		if (data != null)
		{
			GameObject res = GameMainObj.Load<GameObject>(data.model);
			if (res != null)
			{
				GameObject go = GameObject.Instantiate(GameMainObj.Load<GameObject>(data.model)) as GameObject;
				BantimeTool.SetLayerRecursively(go, m_Character2.gameObject.layer);
				go.transform.parent = m_Character2;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one * data.scene_scale;
				go.GetComponent<WaitAnimation>().SetCountry(0);
				go.GetComponent<WaitAnimation>().enabled = false;
				go.GetComponent<Animation>().Play("run01");
				go.GetComponent<Animation>().playAutomatically = false;
			}
		}
    }

	protected override void Start ()
	{
		base.Start ();

		// startTime is reset at each tip change, while m_StartTime2 stays fixed as the origin of
		// the spin.
		startTime = Time.time;

		m_StartTime2 = Time.time;

		// start with tips //
		m_Tips.text = GetTip ();
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();

		// Started at 0, the first change happens on the first frame past 5.0 s, e.g. at 5.02,
		// which becomes the new startTime.
		if (Time.time - startTime > 5f) {
						m_Tips.text = GetTip ();
						startTime = Time.time;
				}

		// The angle is absolute rather than accumulated: -15 degrees per second, so after 4 s the
		// mesh sits at -60 degrees about Z.
		m_Mesh.transform.rotation = Quaternion.Euler (0, 0, -15f * (Time.time - m_StartTime2));
	}

	protected void LateUpdate ()
	{
		// Copying every frame keeps both viewports matching the main camera if its rect changes
		// after this window opens.
		m_UICamera.rect = GeneralWnd<GameMainObj>.g_Self.m_MainCamera.rect;
		m_SceneCamera.rect = GeneralWnd<GameMainObj>.g_Self.m_MainCamera.rect;
	}

	public uint Stage{ get; set;}

	/// <summary>
	/// Collects tips for the current Stage other than the one shown and returns a random one,
	/// storing its id in NowXid. With tips 4 and 9 while 4 is shown, the list is [9]. If 4 is the
	/// stage's only tip, it is shown again, and with no tips the result is empty.
	/// </summary>
	string GetTip ()
	{
		var list = new List<_Tip_>();
		foreach (var data in XmlData<uint,_Tip_>.All)
		{
			if (data.stage == Stage && data.id != NowXid)
				list.Add(data);
		}
	
		if (list.Count <= 0 && NowXid != 0)
			list.Add (XmlData<uint,_Tip_>.GetData (NowXid));

		if (list.Count <= 0)
			return string.Empty;

		int index = Utility.GetRandomInt (list.Count);
		NowXid = list [index].id;

		// The tip text is indexed by the current language.
		return list[index].tip[GameMainObj.GetLanguage];
	}

	public void SetProgress(float progress)
	{
		// The value is floored, e.g. 0.457 gives 45.7, shown as "45%"; 1.0 shows "100%".
		m_LoadingText.text = Mathf.FloorToInt(progress* 100).ToString() + "%";
	}
}
