/*
 * Runs a scripted tutorial as a chain of steps read from the _TUTORIAL_ table. It also plays a
 * small battle locally by building B2C update messages itself and passing them to BattleWnd. Each
 * step names preprocess and process methods, which SetData finds on this class by reflection and
 * runs frame by frame; it then shows the step's mask, arrow and comment, and stores and sends the
 * step key unless the tutorial is being skipped. Battle steps share m_Self, m_Boss, m_Stone,
 * m_Monster, the pickup objects, m_Bullets and m_StageUI, and they read m_GeoData, which only
 * CreateMVPBattle assigns. When no step is left, Close returns to the main window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Jalbevo;

public class TutorialWnd : GeneralWnd<TutorialWnd>
{
	/// <summary>
	/// Awake sets this canvas's world camera to the main camera, the same camera the Mask* steps
	/// use in ScreenToWorldPoint, so the computed rectangles line up with the overlay.
	/// </summary>
	public Canvas					m_Canvas;
	/// <summary>
	/// SetComment moves this button between positive and negative x and shows it only while the
	/// comment character is visible.
	/// </summary>
	public Button					m_Skip;
	/// <summary>
	/// Shown only on ClickScreen steps. SetComment treats its position as the rectangle's top-left
	/// corner and its sizeDelta as width and height.
	/// </summary>
	public Image					m_Mask;
	/// <summary>
	/// Frame around the mask: it starts 12 units left of and above the mask and is 23 units larger
	/// in each dimension. Its raycastTarget is on only while ClickMask waits.
	/// </summary>
	public Image					m_Mark;
	public Image					m_Arrow;
	/// <summary>
	/// Comment bubble. SetComment sizes it to the text and clamps its position inside the vertical
	/// range -360 to 360.
	/// </summary>
	public Image					m_CommentBg;
	/// <summary>
	/// Created by SetCharacter the first time a ClickScreen step shows a comment, then reused and
	/// toggled on later steps.
	/// </summary>
	public Animation				m_CommentCharacter;
	public Text						m_CommentText;
	/// <summary>
	/// Movement and cast pads. Their events are forwarded to BattleWnd by the UI_*Pad* handlers;
	/// steps that let the player move switch them on, and switch them off when done.
	/// </summary>
	public GameObject				m_Pad1;
	public GameObject				m_Pad2;
	public GameObject				m_PadSkill;
	/// <summary>
	/// The step currently running. SetMask and SetComment read its process name, and SetComment
	/// also reads its preprocess list.
	/// </summary>
	protected Jalbevo._TUTORIAL_		m_Data;
	/// <summary>
	/// Start time of the arrow bounce. SetData resets it at each step, so the arrow starts from its
	/// rest position.
	/// </summary>
	protected float					m_ArrowTime;
	/// <summary>
	/// Rest position of the arrow, set by SetMask. LateUpdate offsets it by the bounce every frame.
	/// </summary>
	protected Vector3				m_ArrowPos;
	/// <summary>
	/// Mask rectangle as (left x, top y, width, height). SetData seeds it from the step data, and
	/// Mask* steps overwrite it with a box around a battle object.
	/// </summary>
	protected Vector4				m_MaskRect;
	/// <summary>
	/// Set by UI_ClickMask and polled by ClickMask.
	/// </summary>
	protected bool					m_ClickMask;
	/// <summary>
	/// Set by UI_CastSkill and polled by DragSkill.
	/// </summary>
	protected bool					m_ReleaseSkill;

	/// <summary>
	/// Level triangles on which OnC2B_BattleAcceleration sets bit 2 of the player's buff_flag.
	/// </summary>
	protected int[]					m_Grass1 = new int[] { 66, 67, 68, 74, 75, 310 };
	/// <summary>
	/// Sets the same flag as m_Grass1. It is also the target area of TakeGrass and MaskGrass, and
	/// it contains triangle 156, where ReviveTakeGrass and ReviveSelf send the stone.
	/// </summary>
	protected int[]					m_Grass2 = new int[] { 156, 157, 158, 159 };

	/// <summary>
	/// Level geometry for stage 90002. It is assigned only in CreateMVPBattle, and every step that
	/// uses triangle centers, normals or FindPath reads it.
	/// </summary>
	protected _GEOMETRY_			m_GeoData;
	/// <summary>
	/// Local battle state of the player. Many steps build a new instance from its ToString text
	/// before editing it, so an instance already passed to BattleWnd keeps its old values.
	/// </summary>
	protected DB_StageCharacter		m_Self;
	/// <summary>
	/// Second character, used as stone, reviver or friend depending on the step. GetRealPlayer
	/// reports it next to m_Self. It goes back to null when it leaves through the grass, and when
	/// CreateMVPBattle builds a new battle.
	/// </summary>
	protected DB_StageCharacter		m_Stone;
	protected DB_StageCharacter		m_Monster;
	protected DB_StageCharacter		m_Boss;
	protected DB_StageObj			m_Fire;
	protected DB_StageObj			m_Water;
	protected DB_StageObj			m_Leaf;
	/// <summary>
	/// Bullets from OnC2B_BattleCast and EscapeBoss. Update removes each one once its life time has
	/// passed; Cast and EscapeBoss poll this list.
	/// </summary>
	protected List<DB_BulletObj>	m_Bullets = new List<DB_BulletObj>();
	/// <summary>
	/// UI state attached to every battle update. Matter counts, cooldowns and the flag are edited
	/// in place, so later messages carry the latest values.
	/// </summary>
	protected StageUIData			m_StageUI = new StageUIData();

	/// <summary>
	/// Stage object with an expiry time. It is kept only in m_Bullets.
	/// </summary>
	protected class DB_BulletObj : DB_StageObj
	{
		/// <summary>
		/// Value of Time.realtimeSinceStartup after which Update removes the bullet. It is the cast
		/// time plus cast_param[2] divided by cast_param[3].
		/// </summary>
		public float life;
	}

	protected void Awake()
	{
		m_Canvas.worldCamera = GameMainObj.g_Self.m_MainCamera;
	}

	/// <summary>
	/// Returns the table position to resume from. The saved step key is binary searched; when
	/// skip_tutorial is set, the last key is used instead. A hit returns the position after it. A
	/// miss is bitwise complemented, e.g. -5 becomes 4, which is the first entry after the missing
	/// key.
	/// </summary>
	public static int GetTutorialIndex()
	{
		string index = GData.g_PlayerData.GetAccountData.tutorial;
		if (GData.g_PlayerData.GetAccountData.skip_tutorial)
		{
			index = XmlData<string, _TUTORIAL_>.ElementAt(XmlData<string, _TUTORIAL_>.Count - 1).step;
		}

		int i = XmlData<string, _TUTORIAL_>.BinarySearch(index);
		if (i >= 0)
		{
			return i + 1;
		}
		else
		{
			return ~i;
		}
	}
	/// <summary>
	/// skip_tutorial is cleared before the index is read, so here the saved step is always used.
	/// The loop then moves past ClickScreen steps with no comment in the current language, the same
	/// rule SetData and UI_Skip apply.
	/// </summary>
	protected override void Start()
	{
		GData.g_PlayerData.GetAccountData.skip_tutorial = false;

		_TUTORIAL_ tutorial = XmlData<string, _TUTORIAL_>.ElementAt(GetTutorialIndex());
		while (tutorial != null && tutorial.process == "ClickScreen" && tutorial.comment[GameMainObj.GetLanguage] == string.Empty)
		{
			tutorial = XmlData<string, _TUTORIAL_>.ElementAt(tutorial.index + 1);
		}

		StartCoroutine(SetData(tutorial));
	}
	/// <summary>
	/// Runs one step in order: reset the UI, run each preprocess method, fade in if needed, show
	/// the mask and comment, run the process method, record the step, then start the next step.
	/// Because the next step runs as a new coroutine, StopAllCoroutines in UI_Skip ends the whole
	/// chain.
	/// </summary>
	protected IEnumerator SetData(_TUTORIAL_ data)
	{
		m_Data = data;

		// UI
		m_Pad1.SetActive(false);
		// Pads are hidden and both drags released at the start of every step, so a drag held from
		// the previous step stops being forwarded to BattleWnd.
		m_Pad2.SetActive(false);
		UI_EndDragPad1(null);
		UI_EndDragPad2(null);
		m_Mark.raycastTarget = false;
		m_Mark.gameObject.SetActive(false);
		m_Arrow.gameObject.SetActive(false);
		m_CommentBg.gameObject.SetActive(false);
		// Seeded from the step data here. A Mask* preprocess method can replace it before SetMask
		// uses it below.
		m_MaskRect = new Vector4(m_Data.mask_x, m_Data.mask_y, m_Data.mask_w, m_Data.mask_h);
		m_ArrowTime = Time.realtimeSinceStartup;

		// preprocess
		for (int i = 0; i < m_Data.preprocess.Length; i++)
		{
			// GetMethod with no binding flags finds only public methods, which is why every step
			// method is public. A name with no match is skipped. A matched method must return
			// IEnumerable, and each item it yields costs one frame here.
			MethodInfo method = typeof(TutorialWnd).GetMethod(m_Data.preprocess[i]);
			if (method != null)
			{
				IEnumerable ie = method.Invoke(this, new object[] { }) as IEnumerable;
				foreach (object _obj in ie)
				{
					yield return null;
				}
			}
		}

		// Opening
		if (MainScreen.g_Mask.a > 0.0f)
		{
			// The fade-in runs only while the screen mask is still at least partly opaque.
			foreach (object _obj in MainScreen.OpeningCo(false))
			{
				yield return null;
			}
		}
		yield return null;

		// comment
		SetMask(m_MaskRect);
		// SetMask goes first because SetComment reads the mask's new position and size to place
		// the bubble and the skip button.
		SetComment(data.comment[GameMainObj.GetLanguage], m_Data.comment_pos);

		// process
		{
			// The process method is the blocking part of the step, for example ClickScreen waiting
			// for a tap. The step is recorded only after it returns.
			MethodInfo method = typeof(TutorialWnd).GetMethod(m_Data.process);
			if (method != null)
			{
				IEnumerable ie = method.Invoke(this, new object[] { }) as IEnumerable;
				foreach (object _obj in ie)
				{
					yield return null;
				}
			}
		}

		// Tutorial
		if (!GData.g_PlayerData.GetAccountData.skip_tutorial)
		{
			// After a skip, skip_tutorial stays true, so steps reached through UI_Skip are neither
			// stored nor sent. If a TutorialNetworkTask is attached, the message goes through its
			// backup bypass; otherwise through NetworkTask.ConnBypass.
			GData.g_PlayerData.GetAccountData.tutorial = m_Data.step;

			C2B_Tutorial send = new C2B_Tutorial();
			send.tutorial = m_Data.step;
			TutorialNetworkTask network = GetComponent<TutorialNetworkTask>();
			if (network != null)
			{
				network.m_BackupBypass.Send(send);
			}
			else
			{
				NetworkTask.ConnBypass.Send(send);
			}
		}

		// Next
		data = XmlData<string, _TUTORIAL_>.ElementAt(m_Data.index + 1);
		while (data != null && data.process == "ClickScreen" && data.comment[GameMainObj.GetLanguage] == string.Empty)
		{
			data = XmlData<string, _TUTORIAL_>.ElementAt(data.index + 1);
		}
		if (data != null)
		{
			StartCoroutine(SetData(data));
		}
		else
		{
			Close();
		}
	}
	/// <summary>
	/// Clears the mask and comment first, then, inside the focus change, destroys this window,
	/// unloads the scenes, opens MainWnd and starts the main music.
	/// </summary>
	protected void Close()
	{
		SetMask(Vector4.zero);
		SetComment(string.Empty, 0);

		MainScreen.ChangeFocusWnd(() =>
		{
			DestroyWnd();

			// Unloads from the highest index down, so removing a scene does not shift the indices
			// still to be visited.
			for (int i = SceneManager.sceneCount - 1; i >= 0; --i)
			{
				SceneManager.UnloadScene(SceneManager.GetSceneAt(i));
			}

			GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
			GeneralWnd<MainWnd>.g_Self.ObjShow(true);
			AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
		}, true);
	}
	/// <summary>
	/// Bounces a visible arrow along its own up axis. The height is |sin(elapsed × 1.2π)| × 50,
	/// which repeats every 1/1.2 ≈ 0.83 s. For example, 0.417 s after m_ArrowTime it reaches the
	/// 50-unit peak. When SetMask has rotated the arrow by 180 degrees, the bounce goes the other
	/// way.
	/// </summary>
	protected void LateUpdate()
	{
		if (m_Arrow.gameObject.activeSelf)
		{
			float height = Mathf.Abs(Mathf.Sin((Time.realtimeSinceStartup - m_ArrowTime) * 1.2f * Mathf.PI)) * 50.0f;
			m_Arrow.transform.position = m_ArrowPos + m_Arrow.transform.up * height;
		}
	}
	/// <summary>
	/// Places the mask, frame and arrow for a rectangle of (left, top, width, height). A zero width
	/// or height hides the frame and the arrow. The mask itself shows only on ClickScreen steps,
	/// and the arrow only on other steps.
	/// </summary>
	protected void SetMask(Vector4 mask)
	{
		m_Mask.rectTransform.position = new Vector3(mask.x, mask.y, m_Mask.transform.position.z);
		m_Mask.rectTransform.sizeDelta = new Vector2(mask.z, mask.w);
		m_Mask.gameObject.SetActive(m_Data.process == "ClickScreen");

		m_Mark.rectTransform.position = new Vector3(mask.x - 12.0f, mask.y + 12.0f, m_Mark.transform.position.z);
		m_Mark.rectTransform.sizeDelta = new Vector2(mask.z + 23.0f, mask.w + 23.0f);
		m_Mark.gameObject.SetActive(mask.z > 0.0f && mask.w > 0.0f);

		m_Arrow.gameObject.SetActive(m_Data.process != "ClickScreen" && mask.z > 0.0f && mask.w > 0.0f);
		// The arrow goes below the rectangle, rotated 180 degrees, when the top y is greater than
		// half the height; otherwise it goes above it. Example: (0, 100, 100, 100) has 100 > 50,
		// so the arrow rests at (50, -6).
		if (mask.y > mask.w / 2)
		{
			m_ArrowPos = new Vector3(mask.x + mask.z / 2, mask.y - mask.w - 6.0f, m_Arrow.transform.position.z);
			m_Arrow.transform.rotation = Quaternion.Euler(0, 0, 180.0f);
		}
		else
		{
			m_ArrowPos = new Vector3(mask.x + mask.z / 2, mask.y + 6.0f, m_Arrow.transform.position.z);
			m_Arrow.transform.rotation = Quaternion.identity;
		}
	}
	/// <summary>
	/// Shows or hides the comment character and creates it on first use. Hiding before it exists
	/// does nothing.
	/// </summary>
	protected void SetCharacter(bool active)
	{
		if (active && m_CommentCharacter == null)
		{
			// The model is loaded once and parented to the bubble on the bubble's layer, so it is
			// drawn and moved with the bubble.
			m_CommentCharacter = Instantiate(GameMainObj.Load<GameObject>("ResData/man09/man09")).GetComponent<Animation>();
			TalvoviaTool.SetLayerRecursively(m_CommentCharacter.gameObject, m_CommentBg.gameObject.layer);
			m_CommentCharacter.transform.parent = m_CommentBg.transform;
			m_CommentCharacter.transform.localPosition = new Vector3(360.0f, -90.0f, 50.0f);
			m_CommentCharacter.transform.localRotation = Quaternion.Euler(0.0f, -150.0f, 0.0f);
			m_CommentCharacter.transform.localScale = Vector3.one * 0.23f;
		}
		if (m_CommentCharacter != null)
		{
			m_CommentCharacter.gameObject.SetActive(active);
		}
	}
	/// <summary>
	/// Sets the text, sizes and places the bubble, then places the skip button and decides whether
	/// it is shown. An empty comment hides the bubble and skips the placement.
	/// </summary>
	protected void SetComment(string comment, int comment_pos)
	{
		m_CommentText.text = comment;
		m_CommentBg.gameObject.SetActive(comment != string.Empty);
		if (m_CommentBg.gameObject.activeSelf)
		{
			// Text taller than 50 units is left-aligned; shorter text is centered.
			if (m_CommentText.preferredHeight > 50.0f)
			{
				m_CommentText.alignment = TextAnchor.MiddleLeft;
			}
			else
			{
				m_CommentText.alignment = TextAnchor.MiddleCenter;
			}
			SetCharacter(m_Data.process == "ClickScreen");
			// The width is fixed at 370. The height is the larger of 160 and the text height, plus
			// 40. Example: text 80 high gives 200; text 300 high gives 340.
			m_CommentBg.rectTransform.sizeDelta = new Vector2(370.0f, Mathf.Max(160, m_CommentText.preferredHeight) + 40);

			// Center of the mask rectangle: half the width to the right of its top-left corner and
			// half the height below it.
			Vector2 pos = m_Mask.transform.position;
			pos.x += m_Mask.rectTransform.sizeDelta.x / 2;
			pos.y -= m_Mask.rectTransform.sizeDelta.y / 2;

			Vector3 posFinal = Vector3.zero;

			// Values 1 to 9 select a fixed 3-by-3 grid of positions. Any other value places the
			// bubble automatically: at y -200 when there is no mask or the mask center is near the
			// middle and above 0; otherwise on the side opposite the mask, at x 270 or -320.
			if (comment_pos == 1) // 왼쪽
				posFinal = new Vector3(-320, -200, 0);
			else if (comment_pos == 2) // 가운데
				posFinal = new Vector3(0, -200, 0);
			else if (comment_pos == 3) // 오른쪽
				posFinal = new Vector3(270, -200, 0);
			else if (comment_pos == 4) // 왼쪽
				posFinal = new Vector3(-320, 0, 0);
			else if (comment_pos == 5) // 가운데
				posFinal = new Vector3(0, 0, 0);
			else if (comment_pos == 6) // 오른쪽
				posFinal = new Vector3(270, 0, 0);
			else if (comment_pos == 7) // 왼쪽
				posFinal = new Vector3(-320, 200, 0);
			else if (comment_pos == 8) // 가운데
				posFinal = new Vector3(0, 200, 0);
			else if (comment_pos == 9) // 오른쪽
				posFinal = new Vector3(270, 200, 0);
			else if (m_Mask.rectTransform.sizeDelta == Vector2.zero)
				posFinal.y = -200;
			else if (Mathf.Abs(pos.x) < 150.0f && pos.y > 0)
				posFinal.y = -200;
			else if (pos.x < 0.0f)
				posFinal.x = 270;
			else
				posFinal.x = -320;
			
			
			// Keeps the bubble plus a 10-unit margin inside ±360. Example: y 200 with height 340
			// gives 200 + 170 + 10 = 380, so y becomes 350 - 170 = 180.
			if(posFinal.y + m_CommentBg.rectTransform.sizeDelta.y / 2 + 10 > 360)
				posFinal.y = 350 - m_CommentBg.rectTransform.sizeDelta.y / 2;
			if(posFinal.y - m_CommentBg.rectTransform.sizeDelta.y / 2 - 10 < -360)
				posFinal.y = -350 + m_CommentBg.rectTransform.sizeDelta.y / 2;


			// Moves the bubble 100 units left when the character is visible beside it.
			if (m_CommentCharacter != null && m_CommentCharacter.gameObject.activeSelf)
			{
				posFinal.x -= 100.0f;
			}

			posFinal.z = m_CommentBg.transform.position.z;
			m_CommentBg.transform.position = posFinal;

		}

		// Skip
		if (m_Mask.transform.position.x + m_Mask.rectTransform.sizeDelta.x > 480)
		{
			// The button moves to negative x only when the mask reaches past x 480 and its top is
			// above y 260. In every other case it sits at positive x.
			if (m_Mask.transform.position.y > 260)
			{
				m_Skip.transform.position = new Vector3(-Mathf.Abs(m_Skip.transform.position.x), m_Skip.transform.position.y, m_Skip.transform.position.z);
			}
			else
			{
				m_Skip.transform.position = new Vector3(Mathf.Abs(m_Skip.transform.position.x), m_Skip.transform.position.y, m_Skip.transform.position.z);
			}
		}
		else
		{
			m_Skip.transform.position = new Vector3(Mathf.Abs(m_Skip.transform.position.x), m_Skip.transform.position.y, m_Skip.transform.position.z);
		}
		
		// A step that lists HideSkip among its preprocess names keeps the button hidden. Otherwise
		// this line would show it again after the HideSkip method ran.
		m_Skip.gameObject.SetActive(m_CommentCharacter != null && m_CommentCharacter.gameObject.activeSelf && !m_Data.preprocess.Contains("HideSkip"));
	}

	// Common
	public void UI_ClickMask()
	{
		// Sets the flag that ClickMask polls.
		m_ClickMask = true;
	}
	/// <summary>
	/// Each pad handler forwards its drag phase to BattleWnd when one exists and does nothing
	/// otherwise. SetData and several steps call the release handlers with null to drop any held
	/// drag.
	/// </summary>
	public void UI_BeginDragPad1(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_PadPress(data);
		}
	}
	public void UI_DragPad1(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_PadAccelerate(data);
		}
	}
	public void UI_EndDragPad1(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_PadRelease(data);
		}
	}
	public void UI_BeginDragPad2(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_Pad2Press(data);
		}
	}
	public void UI_DragPad2(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_Pad2Cast(data);
		}
	}
	public void UI_EndDragPad2(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_Pad2Release(data);
		}
	}
	public void UI_PressSkill(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_PressSkill0(data);
		}
	}
	public void UI_DragSkill(BaseEventData data)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_DragSkill0(data);
			// Also refreshes the skill preview for the first skill of character 9999, with a zero
			// direction.
			GeneralWnd<BattleWnd>.g_Self.UpdateSkillPreview(Vector3.zero, XmlData<uint, _CHARACTER_>.GetData(9999).skills[0]);
		}
	}
	public void UI_CastSkill(BaseEventData data)
	{
		// Sets the flag that ends DragSkill's wait.
		m_ReleaseSkill = true;
	}
	/// <summary>
	/// Asks for confirmation. On yes it sends C2B_SkipTutorial, marks the account as skipping, and
	/// jumps to the Tutorial_9998 step, or closes if no usable step follows.
	/// </summary>
	public void UI_Skip()
	{
		YesNoWnd.Create(TalvoviaTool.GetString(258u), () =>
		{
			// Stopping all coroutines ends the running SetData chain and its current step before
			// the jump.
			StopAllCoroutines();
			C2B_SkipTutorial send = new C2B_SkipTutorial();
			TutorialNetworkTask network = GetComponent<TutorialNetworkTask>();
			if (network != null)
			{
				network.m_BackupBypass.Send(send);
			}
			else
			{
				NetworkTask.ConnBypass.Send(send);
			}

			// While this flag is set, SetData stops storing and sending step keys.
			GData.g_PlayerData.GetAccountData.skip_tutorial = true;
			_TUTORIAL_ tutorial = XmlData<string, _TUTORIAL_>.GetData("Tutorial_9998");
			while (tutorial != null && tutorial.process == "ClickScreen" && tutorial.comment[GameMainObj.GetLanguage] == string.Empty)
			{
				tutorial = XmlData<string, _TUTORIAL_>.ElementAt(tutorial.index + 1);
			}

			if (tutorial != null)
			{
				StartCoroutine(SetData(tutorial));
			}
			else
			{
				Close();
			}
		}, null);
	}
	/// <summary>
	/// Turns on raycasts on the frame and waits until UI_ClickMask reports a click, then turns them
	/// off again.
	/// </summary>
	public IEnumerable		ClickMask()
	{
		m_ClickMask = false;
		m_Mark.raycastTarget = true;
		while (!m_ClickMask)
		{
			yield return null;
		}
		m_Mark.raycastTarget = false;
	}
	/// <summary>
	/// Waits for a full press and release: a touch or any of the three mouse buttons must go down,
	/// and then come up. Both phases are ignored while a YesNoWnd is open or a UI object is
	/// selected, so taps on dialogs or buttons do not count.
	/// </summary>
	public IEnumerable		ClickScreen()
	{
		// 터치하기기다린다
		while (YesNoWnd.g_Self != null || 
			EventSystem.current.currentSelectedGameObject != null ||
			(!Array.Exists(Input.touches, t => { return t.phase == TouchPhase.Began; }) && 
			!Input.GetMouseButtonDown(0) &&
			!Input.GetMouseButtonDown(1) &&
			!Input.GetMouseButtonDown(2)))
		{
			yield return null;
		}

		// 터치를땔때기다린다
		while (YesNoWnd.g_Self != null ||
			EventSystem.current.currentSelectedGameObject != null ||
			(!Array.Exists(Input.touches, t => { return t.phase == TouchPhase.Ended; }) && 
			!Input.GetMouseButtonUp(0) &&
			!Input.GetMouseButtonUp(1) &&
			!Input.GetMouseButtonUp(2)))
		{
			yield return null;
		}
	}
	
	// Battle Back Ground
	public IEnumerable		MovePlayer()
	{
		// Waits for the player to start moving, then to stop. Movement counts once the tangent's
		// squared length reaches 200, a speed of about 14.1, which OnC2B_BattleAcceleration sets
		// from the pad.
		m_Pad1.SetActive(true);
		m_Pad2.SetActive(true);

		while (m_Self.tangent.sqrMagnitude < 200.0f)
		{
			yield return null;
		}
		while (m_Self.tangent.sqrMagnitude >= 200.0f)
		{
			yield return null;
		}

		m_Pad1.SetActive(false);
		m_Pad2.SetActive(false);
		UI_EndDragPad1(null);
		UI_EndDragPad2(null);
	}
	/// <summary>
	/// Loads Map08 additively. While the fade and the load run, it shows a Loading window, creating
	/// it if absent, and updates that window's progress each frame.
	/// </summary>
	public IEnumerable		CreateBattle()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("Map08", LoadSceneMode.Additive);

		if (GeneralWnd<Loading>.g_Self == null)
		{
			GeneralWnd<Loading>.Create(GameMainObj.g_Self.transform, "ResGUI/LoadingWnd/Loading");
			GeneralWnd<Loading>.g_Self.ObjShow(true);
		}

		if (MainScreen.g_Mask.a > 0.0f)
		{
			foreach (object _obj in MainScreen.OpeningCo(false))
			{
				if (GeneralWnd<Loading>.g_Self != null)
				{
					GeneralWnd<Loading>.g_Self.SetProgress(async.progress);
				}
				yield return null;
			}
		}

		while(!async.isDone)
		{
			if (GeneralWnd<Loading>.g_Self != null)
			{
				GeneralWnd<Loading>.g_Self.SetProgress(async.progress);
			}
			yield return null;
		}
	}
	/// <summary>
	/// Creates the fire pickup once, with color 1, on whichever of triangles 218 and 306 is farther
	/// from the player, and sends it to BattleWnd as an updated object.
	/// </summary>
	public IEnumerable		CreateFire()
	{
		if (m_Fire == null)
		{
			m_Fire = new DB_StageObj();
			m_Fire.aid = Utility.lUnique;
			m_Fire.color = 1;
			// Example: if the player is 100 units from 218's center and 400 from 306's, the test
			// fails and 306, the farther one, is chosen.
			if ((m_Self.position - m_GeoData.m_Centers[218]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[306]).sqrMagnitude)
			{
				m_Fire.triangle = 218;
			}
			else
			{
				m_Fire.triangle = 306;
			}
			m_Fire.t0 = 0.0f;
			m_Fire.position = m_GeoData.m_Centers[m_Fire.triangle];
			// Facing is the direction from the triangle center to its third vertex, normalized, so
			// it lies in the face.
			m_Fire.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Fire.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Fire.triangle];
			m_Fire.tangent.Normalize();

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[] { m_Fire };
			send.updated_players = new DB_StageCharacter[0];
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	public IEnumerable		MaskFire()
	{
		// Projects a point 300 units above the fire, along the face normal, through the scene
		// camera into the overlay. It then shifts by (-50, 50), so the 100-by-100 box is centered
		// on that point, given the mask's top-left convention.
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Fire.position + m_GeoData.m_FaceNormals[m_Fire.triangle] * 300.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3 (-50.0f, 50.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 100, 100);
		yield break;
	}
	/// <summary>
	/// Keeps re-aiming the mask and comment every frame, so they follow the fire as the camera
	/// moves, until either matter slot of the player passes In(1, 3).
	/// </summary>
	public IEnumerable		TakeFire()
	{
		while (!m_Self.matter0.In(1, 3) && !m_Self.matter1.In(1, 3))
		{
			foreach (object _obj in MaskFire())
			{
				yield return null;
			}
			SetMask(m_MaskRect);
			SetComment(m_Data.comment[GameMainObj.GetLanguage], m_Data.comment_pos);
			yield return null;
		}
	}
	/// <summary>
	/// Creates the monster once as character 201, with color 18, on the farther of triangles 134
	/// and 231. Its displayed name comes from the character table in the current language.
	/// </summary>
	public IEnumerable		CreateMonster()
	{
		if (m_Monster == null)
		{
			// Generate Monster
			m_Monster = new DB_StageCharacter();
			m_Monster.aid = Utility.lUnique;
			m_Monster.color = 18;
			if ((m_Self.position - m_GeoData.m_Centers[134]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[231]).sqrMagnitude)
			{
				m_Monster.triangle = 134;
			}
			else
			{
				m_Monster.triangle = 231;
			}
			m_Monster.t0 = 0.0f;
			m_Monster.position = m_GeoData.m_Centers[m_Monster.triangle];
			m_Monster.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Monster.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Monster.triangle];
			m_Monster.tangent.Normalize();
			m_Monster.character = 201u;
			m_Monster.name = XmlData<uint, _CHARACTER_>.GetData(m_Monster.character).name[GameMainObj.GetLanguage];
			m_Monster.animation = 0;

			// Send
			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Monster };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	public IEnumerable		MaskMonster()
	{
		// Same projection as MaskFire, but 800 units above and with a 160-by-160 box.
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Monster.position + m_GeoData.m_FaceNormals[m_Monster.triangle] * 800.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-80.0f, 80.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 160, 160);
		yield break;
	}
	/// <summary>
	/// Places a stone, as character 1 with color 20, next to the monster. Movement is disabled and
	/// the mask hidden. The monster is then walked to the stone in 0.2 s path updates; on contact
	/// the stone is sent again with color 21, along with a real-player list that now reports it as
	/// stone.
	/// </summary>
	public IEnumerable		StoneRevive()
	{
		float cd = Time.realtimeSinceStartup;
		_CHARACTER_ monsterdata = XmlData<uint, _CHARACTER_>.GetData(m_Monster.character);
		m_Stone = new DB_StageCharacter();
		m_Stone.aid = 1;
		m_Stone.color = 20;
		// Unlike the Create* steps, this picks the candidate nearer the monster: 53 when 130 is
		// farther, else 130.
		if ((m_Monster.position - m_GeoData.m_Centers[130]).sqrMagnitude > (m_Monster.position - m_GeoData.m_Centers[53]).sqrMagnitude)
		{
			m_Stone.triangle = 53;
		}
		else
		{
			m_Stone.triangle = 130;
		}
		m_Stone.t0 = 0.0f;
		m_Stone.position = m_GeoData.m_Centers[m_Stone.triangle];
		m_Stone.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Stone.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Stone.triangle];
		m_Stone.tangent.Normalize();
		m_Stone.character = 1u;
		m_Stone.name = string.Empty;
		m_Stone.animation = 0;
		m_Stone.buff_flag = 0;
		
		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Stone };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);

		B2C_UpdateRealPlayer send2 = new B2C_UpdateRealPlayer();
		send2.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send2);

		m_Pad1.SetActive(false);
		m_Pad2.SetActive(false);
		UI_EndDragPad1(null);
		UI_EndDragPad2(null);
		
		SetMask(Vector4.zero);
		m_Mask.gameObject.SetActive(false);
		m_Skip.gameObject.SetActive(false);

		// Running to Revive point
		float radius = monsterdata.radius + XmlData<uint, _CHARACTER_>.GetData(m_Stone.character).radius * 1.0f;
		// Contact is reached when the distance drops below the sum of the two characters' radii,
		// compared as squares to avoid a square root.
		while ((m_Monster.position - m_Stone.position).sqrMagnitude >= radius * radius)
		{
			if (Time.realtimeSinceStartup >= cd)
			{
				m_Monster = new DB_StageCharacter(m_Monster.ToString());

				if (m_Monster.t0 > 0.0f)
				{
					// When t0 is positive, the position is first advanced by the tangent times the
					// real time elapsed since t0; path finding then starts from there.
					m_Monster.position += m_Monster.tangent * (Time.realtimeSinceStartup - m_Monster.t0);
				}
				m_Monster.tangent = FindPath(m_Monster.triangle, m_Monster.position, m_Stone.triangle, m_Stone.position);
				m_Monster.tangent = m_Monster.tangent * ((float)monsterdata.normal_speed);
				m_Monster.t0 = 0.0f;
				m_Monster.animation = 2;

				send = new B2C_UpdateBattle();
				send.state = (int)B2C_UpdateBattle.State.Keep;
				send.invisible = new long[0];
				send.removed = new long[0];
				send.updated = new DB_StageObj[0];
				send.updated_players = new DB_StageCharacter[] { m_Monster };
				send.updated_ui = m_StageUI;
				GeneralWnd<BattleWnd>.g_Self.SetData(send);

				// cd moves in fixed 0.2 s steps from the start time rather than from now, so after
				// a long frame the next frames update again until cd passes the clock.
				cd += 0.2f;
			}
			yield return null;
		}

		// Revived
		m_Monster.t0 = 0.0f;
		Utility.ClampDistance(10.0f, ref m_Monster.tangent);
		m_Monster.animation = 0;

		m_Stone = new DB_StageCharacter(m_Stone.ToString());
		m_Stone.t0 = 0.0f;
		m_Stone.color = 21;

		send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Monster, m_Stone };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);

		B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
		send3.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send3);
	}
	/// <summary>
	/// Gives the fire matter (1) unless it is already held. It goes into slot 0 with a count of
	/// 9999; a previous slot-0 matter moves to slot 1, and whatever slot 1 held is dropped.
	/// Example: matter0 2, matter1 0 becomes matter0 1, matter1 2, with counts shifted the same
	/// way.
	/// </summary>
	public IEnumerable		HaveFire()
	{
		if (m_Self.matter0 != 1 && m_Self.matter1 != 1)
		{
			m_Self = new DB_StageCharacter(m_Self.ToString());
			if (m_Self.matter0 == 0)
			{
				m_Self.matter0 = 1;
				m_StageUI.matterCount0 = 9999;
			}
			else
			{
				m_Self.matter1 = m_Self.matter0;
				m_StageUI.matterCount1 = m_StageUI.matterCount0;
				m_Self.matter0 = 1;
				m_StageUI.matterCount0 = 9999;
			}

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Self };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	/// <summary>
	/// Enables the pads and waits for the first bullet. It then waits until both the pad and the
	/// stick of BattleWnd's second pad are back at their local origin. After that it stops the
	/// player and waits for every bullet to expire in Update.
	/// </summary>
	public IEnumerable		Cast()
	{
		m_Pad1.SetActive(true);
		m_Pad2.SetActive(true);

		while (m_Bullets.Count == 0)
		{
			yield return null;
		}
		while (GeneralWnd<BattleWnd>.g_Self.m_Pad2.transform.localPosition.x != 0.0f ||
			GeneralWnd<BattleWnd>.g_Self.m_Pad2.transform.localPosition.y != 0.0f ||
			GeneralWnd<BattleWnd>.g_Self.m_Stick2.transform.localPosition.x != 0.0f ||
			GeneralWnd<BattleWnd>.g_Self.m_Stick2.transform.localPosition.y != 0.0f)
		{
			yield return null;
		}

		m_Self.t0 = 0.0f;
		m_Self.animation = 0;
		Utility.ClampDistance(10.0f, ref m_Self.tangent);

		m_Pad1.SetActive(false);
		m_Pad2.SetActive(false);
		UI_EndDragPad1(null);
		UI_EndDragPad2(null);

		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		// Clearing m_Fire makes a later CreateFire build a new pickup.
		m_Fire = null;
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Self };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);

		while (m_Bullets.Count > 0)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Same as CreateFire but with color 2, and kept in m_Water. It uses the same farther-triangle
	/// rule.
	/// </summary>
	public IEnumerable		CreateWater()
	{
		if (m_Water == null)
		{
			m_Water = new DB_StageObj();
			m_Water.aid = Utility.lUnique;
			m_Water.color = 2;
			if ((m_Self.position - m_GeoData.m_Centers[218]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[306]).sqrMagnitude)
			{
				m_Water.triangle = 218;
			}
			else
			{
				m_Water.triangle = 306;
			}
			m_Water.t0 = 0.0f;
			m_Water.position = m_GeoData.m_Centers[m_Water.triangle];
			m_Water.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Water.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Water.triangle];
			m_Water.tangent.Normalize();

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[] { m_Water };
			send.updated_players = new DB_StageCharacter[0];
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	public IEnumerable		MaskWater()
	{
		// Same projection and box as MaskFire, aimed at the water pickup.
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Water.position + m_GeoData.m_FaceNormals[m_Water.triangle] * 300.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-50.0f, 50.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 100, 100);
		yield break;
	}
	/// <summary>
	/// Same slot shifting as HaveFire, for matter 2 with a count of 9999.
	/// </summary>
	public IEnumerable		HaveWater()
	{
		if (m_Self.matter0 != 2 && m_Self.matter1 != 2)
		{
			m_Self = new DB_StageCharacter(m_Self.ToString());
			if (m_Self.matter0 == 0)
			{
				m_Self.matter0 = 2;
				m_StageUI.matterCount0 = 9999;
			}
			else
			{
				m_Self.matter1 = m_Self.matter0;
				m_StageUI.matterCount1 = m_StageUI.matterCount0;
				m_Self.matter0 = 2;
				m_StageUI.matterCount0 = 9999;
			}

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Self };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	/// <summary>
	/// Creates a character 9999 stone, with aid 1 and color 21, on the farther of triangles 134 and
	/// 231. If one already exists with another color, it is switched back to 21 in place. Either
	/// way, the real-player list is resent, since color 21 is what GetRealPlayer reports as stone.
	/// </summary>
	public IEnumerable		CreateStone()
	{
		if (m_Stone == null)
		{
			m_Stone = new DB_StageCharacter();
			m_Stone.aid = 1;
			m_Stone.color = 21;
			if ((m_Self.position - m_GeoData.m_Centers[134]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[231]).sqrMagnitude)
			{
				m_Stone.triangle = 134;
			}
			else
			{
				m_Stone.triangle = 231;
			}
			m_Stone.t0 = 0.0f;
			m_Stone.position = m_GeoData.m_Centers[m_Stone.triangle];
			m_Stone.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Stone.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Stone.triangle];
			m_Stone.tangent.Normalize();
			m_Stone.character = 9999u;
			m_Stone.name = string.Empty;
			m_Stone.animation = 0;

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Stone };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);

			B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
			send3.realPlayers = GetRealPlayer();
			GeneralWnd<BattleWnd>.g_Self.SetData(send3);
		}
		else if (m_Stone.color != 21)
		{
			m_Stone.color = 21;
			m_Stone.t0 = 0.0f;

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Stone };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);

			B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
			send3.realPlayers = GetRealPlayer();
			GeneralWnd<BattleWnd>.g_Self.SetData(send3);
		}
		yield break;
	}
	/// <summary>
	/// Sets up the reviver as character 1, with color 19 and buff_flag 4, or switches an existing
	/// m_Stone to those values. Unlike CreateStone, it sends the update every time, even when
	/// nothing changed.
	/// </summary>
	public IEnumerable		CreateRevive()
	{
		if (m_Stone == null)
		{
			m_Stone = new DB_StageCharacter();
			m_Stone.aid = 1;
			m_Stone.color = 19;
			if ((m_Self.position - m_GeoData.m_Centers[134]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[231]).sqrMagnitude)
			{
				m_Stone.triangle = 134;
			}
			else
			{
				m_Stone.triangle = 231;
			}
			m_Stone.t0 = 0.0f;
			m_Stone.position = m_GeoData.m_Centers[m_Stone.triangle];
			m_Stone.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Stone.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Stone.triangle];
			m_Stone.tangent.Normalize();
			m_Stone.character = 1u;
			m_Stone.name = string.Empty;
			m_Stone.animation = 0;
			m_Stone.buff_flag = 4;
		}
		else if (m_Stone.color != 19)
		{
			m_Stone.color = 19;
			m_Stone.t0 = 0.0f;
			m_Stone.buff_flag = 4;
		}

		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Stone };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);

		B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
		send3.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send3);
		yield break;
	}
	/// <summary>
	/// Hides the mask and skip button and finishes any fade. It then runs the stone to triangle 156
	/// with 0.2 s path updates, plays the grass sound, removes the stone from BattleWnd, sets
	/// m_Stone to null and resends the real-player list.
	/// </summary>
	public IEnumerable		ReviveTakeGrass()
	{
		m_Mask.gameObject.SetActive(false);
		m_Skip.gameObject.SetActive(false);
		if (MainScreen.g_Mask.a > 0.0f)
		{
			foreach (object _obj in MainScreen.OpeningCo(false))
			{
				yield return null;
			}
		}

		// 도망
		float cd = Time.realtimeSinceStartup;
		// Speed is the character's normal_speed scaled by _VALUE_ 209 as a percentage. Example:
		// speed 300 with a value of 150 gives 450.
		float speed = XmlData<uint, _CHARACTER_>.GetData(m_Stone.character).normal_speed * _VALUE_.GetValue(209u) / 100.0f;
		while (m_Stone.triangle != 156)
		{
			if (Time.realtimeSinceStartup >= cd)
			{
				if (m_Stone.t0 > 0.0f)
				{
					m_Stone.position += m_Stone.tangent * (Time.realtimeSinceStartup - m_Stone.t0);
				}
				m_Stone.tangent = FindPath(m_Stone.triangle, m_Stone.position, 156, m_GeoData.m_Centers[156]);
				m_Stone.tangent = m_Stone.tangent * speed;
				m_Stone.t0 = 0.0f;
				m_Stone.animation = 2;

				B2C_UpdateBattle send = new B2C_UpdateBattle();
				send.state = (int)B2C_UpdateBattle.State.Keep;
				send.invisible = new long[0];
				send.removed = new long[0];
				send.updated = new DB_StageObj[0];
				send.updated_players = new DB_StageCharacter[] { m_Stone };
				send.updated_ui = m_StageUI;
				GeneralWnd<BattleWnd>.g_Self.SetData(send);

				cd += 0.2f;
			}
			yield return null;
		}

		AudioManager.g_Self.PlaySound("ResDATA/SOUND/grass");
		B2C_UpdateBattle send1 = new B2C_UpdateBattle();
		send1.state = (int)B2C_UpdateBattle.State.Keep;
		send1.invisible = new long[0];
		// The aid is read into the removal list before m_Stone is cleared on the next line.
		send1.removed = new long[] { m_Stone.aid };
		m_Stone = null;
		send1.updated = new DB_StageObj[0];
		send1.updated_players = new DB_StageCharacter[0];
		send1.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send1);

		B2C_UpdateRealPlayer send2 = new B2C_UpdateRealPlayer();
		send2.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send2);
	}
	/// <summary>
	/// Centers the mask on the average of the m_Grass2 triangle centers, using the same projection
	/// and 160-by-160 box as MaskMonster.
	/// </summary>
	public IEnumerable		MaskGrass()
	{
		Vector3 pos = Vector3.zero;
		foreach (int triangle in m_Grass2)
		{
			pos += m_GeoData.m_Centers[triangle];
		}
		pos /= (float)m_Grass2.Length;
		pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(pos);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-80.0f, 80.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 160, 160);
		yield break;
	}
	/// <summary>
	/// Lets the player move, re-aiming the mask and comment every frame, until the player stands on
	/// one of the m_Grass2 triangles.
	/// </summary>
	public IEnumerable		TakeGrass()
	{
		m_Pad1.SetActive(true);
		m_Pad2.SetActive(true);

		while (!m_Grass2.Contains(m_Self.triangle))
		{
			foreach (object _obj in MaskGrass())
			{
				yield return null;
			}
			SetMask(m_MaskRect);
			SetComment(m_Data.comment[GameMainObj.GetLanguage], m_Data.comment_pos);
			yield return null;
		}

		m_Pad1.SetActive(false);
		m_Pad2.SetActive(false);
		UI_EndDragPad1(null);
		UI_EndDragPad2(null);
	}
	/// <summary>
	/// Same as CreateFire with color 3, but the comparison here picks the candidate nearer the
	/// player.
	/// </summary>
	public IEnumerable		CreateLeaf()
	{
		if (m_Leaf == null)
		{
			m_Leaf = new DB_StageObj();
			m_Leaf.aid = Utility.lUnique;
			m_Leaf.color = 3;
			if ((m_Self.position - m_GeoData.m_Centers[218]).sqrMagnitude < (m_Self.position - m_GeoData.m_Centers[306]).sqrMagnitude)
			{
				m_Leaf.triangle = 218;
			}
			else
			{
				m_Leaf.triangle = 306;
			}
			m_Leaf.t0 = 0.0f;
			m_Leaf.position = m_GeoData.m_Centers[m_Leaf.triangle];
			m_Leaf.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Leaf.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Leaf.triangle];
			m_Leaf.tangent.Normalize();

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[] { m_Leaf };
			send.updated_players = new DB_StageCharacter[0];
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	public IEnumerable		MaskLeaf()
	{
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Leaf.position + m_GeoData.m_FaceNormals[m_Leaf.triangle] * 300.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-50.0f, 50.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 100, 100);
		yield break;
	}
	/// <summary>
	/// Same slot shifting as HaveFire, for matter 3, but the count is 1.
	/// </summary>
	public IEnumerable		HaveLeaf()
	{
		if (m_Self.matter0 != 3 && m_Self.matter1 != 3)
		{
			m_Self = new DB_StageCharacter(m_Self.ToString());
			if (m_Self.matter0 == 0)
			{
				m_Self.matter0 = 3;
				m_StageUI.matterCount0 = 1;
			}
			else
			{
				m_Self.matter1 = m_Self.matter0;
				m_StageUI.matterCount1 = m_StageUI.matterCount0;
				m_Self.matter0 = 3;
				m_StageUI.matterCount0 = 1;
			}

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Self };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	/// <summary>
	/// Creates the boss once as character 102, with color 16 and param 10, on the farther of
	/// triangles 134 and 231.
	/// </summary>
	public IEnumerable		CreateBoss()
	{
		if (m_Boss == null)
		{
			m_Boss = new DB_StageCharacter();
			m_Boss.aid = Utility.lUnique;
			m_Boss.color = 16;
			if ((m_Self.position - m_GeoData.m_Centers[134]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[231]).sqrMagnitude)
			{
				m_Boss.triangle = 134;
			}
			else
			{
				m_Boss.triangle = 231;
			}
			m_Boss.t0 = 0.0f;
			m_Boss.position = m_GeoData.m_Centers[m_Boss.triangle];
			m_Boss.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Boss.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Boss.triangle];
			m_Boss.tangent.Normalize();
			m_Boss.param = 10;
			m_Boss.character = 102u;
			m_Boss.name = XmlData<uint, _CHARACTER_>.GetData(m_Boss.character).name[GameMainObj.GetLanguage];
			m_Boss.animation = 0;

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Boss };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	public IEnumerable		MaskBoss()
	{
		// Same projection as MaskFire, 1000 units above the boss, with a 200-by-200 box.
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Boss.position + m_GeoData.m_FaceNormals[m_Boss.triangle] * 1000.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-100.0f, 100.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 200, 200);
		yield break;
	}
	/// <summary>
	/// Removes matter 3 from whichever slot holds it. Slot 1 is checked first; when slot 0 held it,
	/// slot 1 moves up into slot 0. Example: matter0 3, matter1 1 becomes matter0 1, matter1 0. If
	/// both slots held 3, both end up empty.
	/// </summary>
	public IEnumerable		LoseLeaf()
	{
		if (m_Self.matter0 == 3 || m_Self.matter1 == 3)
		{
			m_Self = new DB_StageCharacter(m_Self.ToString());
			if (m_Self.matter1 == 3)
			{
				m_Self.matter1 = 0;
				m_StageUI.matterCount1 = 0;
			}
			if (m_Self.matter0 == 3)
			{
				m_Self.matter0 = m_Self.matter1;
				m_StageUI.matterCount0 = m_StageUI.matterCount1;
				m_Self.matter1 = 0;
				m_StageUI.matterCount1 = 0;
			}
			m_Self.t0 = 0.0f;

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Self };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}
		yield break;
	}
	/// <summary>
	/// Turns the player into stone with color 21, stopped and with both matter slots and counts
	/// cleared, then resends the real-player list so the player is reported as stone.
	/// </summary>
	public IEnumerable		StoneSelf()
	{
		m_Self = new DB_StageCharacter(m_Self.ToString());
		m_Self.color = 21;
		m_Self.t0 = 0.0f;
		m_Self.animation = 0;
		m_Self.matter0 = 0;
		m_Self.matter1 = 0;
		m_StageUI.matterCount0 = 0;
		m_StageUI.matterCount1 = 0;

		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Self };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);

		B2C_UpdateRealPlayer send2 = new B2C_UpdateRealPlayer();
		send2.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send2);
		yield break;
	}
	/// <summary>
	/// If no MainWnd is open, fades out, closes the current window, opens MainWnd with the main
	/// music and fades back in.
	/// </summary>
	public IEnumerable		CreateMainWnd()
	{
		if (GeneralWnd<MainWnd>.g_Self == null)
		{
			foreach (object _obj in MainScreen.ClosingCo())
			{
				yield return null;
			}
			MainScreen.CloseWnd();

			GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
			GeneralWnd<MainWnd>.g_Self.ObjShow(true);
			AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
			foreach (object _obj in MainScreen.OpeningCo(false))
			{
				yield return null;
			}
		}
	}
	/// <summary>
	/// Like CreateMainWnd but opens CharWnd, without the closing fade-in.
	/// </summary>
	public IEnumerable		CreateCharWnd()
	{
		if (GeneralWnd<CharWnd>.g_Self == null)
		{
			foreach (object _obj in MainScreen.ClosingCo())
			{
				yield return null;
			}
			MainScreen.CloseWnd();

			GeneralWnd<CharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharWnd");
			GeneralWnd<CharWnd>.g_Self.ObjShow(true);
			AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
		}
	}
	/// <summary>
	/// Waits until CharWnd has started and its grid has one child per listed character. It then
	/// scrolls so the entry with Xid 1016 comes into view, hiding the mask and skip button each
	/// frame while the scroll runs.
	/// </summary>
	public IEnumerable		SlideCowboy()
	{
		while (!GeneralWnd<CharWnd>.g_Self.Started)
		{
			yield return null;
		}

		int count = GeneralWnd<CharWnd>.g_Self.GetCharList(false).Length;
		while (GeneralWnd<CharWnd>.g_Self.m_ObjListGrid.transform.childCount < count)
		{
			yield return null;
		}

		CharObj[] objs = GeneralWnd<CharWnd>.g_Self.m_ObjListGrid.GetComponentsInChildren<CharObj>();
		int index = Array.FindIndex(objs, (CharObj obj) => { return obj.Xid == 1016; });
		ScrollRect scroll = GeneralWnd<CharWnd>.g_Self.m_ScrollViewRect.GetComponent<ScrollRect>();
		RectTransform rect1 = GeneralWnd<CharWnd>.g_Self.m_ObjListGrid.transform as RectTransform;
		RectTransform rect2 = scroll.transform as RectTransform;

		float from = scroll.horizontalNormalizedPosition;
		// The target is the entry's offset divided by the scrollable width. Example: index 5, cell
		// width 200, content 2400 and view 1000 give 1000 / 1400 ≈ 0.714. Starting from 0, the
		// slide then lasts 0.714 × 0.8 ≈ 0.57 s.
		float to = index * GeneralWnd<CharWnd>.g_Self.m_ObjListGrid.cellWidth / (rect1.sizeDelta.x - rect2.sizeDelta.x);
		float time = Mathf.Abs(from - to) * 0.8f;
		float now = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - now < time)
		{
			SetMask(Vector4.zero);
			m_Mask.gameObject.SetActive(false);
			m_Skip.gameObject.SetActive(false);

			float t = (Time.realtimeSinceStartup - now) / time;
			// Raising t to the power 0.2 makes the scroll cover most of the distance early and
			// slow toward the end.
			scroll.horizontalNormalizedPosition = Mathf.Lerp(from, to, Mathf.Pow(t, 0.2f));
			yield return null;
		}

		scroll.horizontalNormalizedPosition = to;
	}
	public IEnumerable		CreateCharInfo()
	{
		GeneralWnd<CharWnd>.g_Self.SelectObj(1016);
		yield break;
	}
	public IEnumerable		CreateCharSkillWnd()
	{
		if (GeneralWnd<CharSkillWnd>.g_Self == null)
		{
			GeneralWnd<CharSkillWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharSkillWnd");
			GeneralWnd<CharSkillWnd>.g_Self.SetData(1016);
			GeneralWnd<CharSkillWnd>.g_Self.ObjShow(true);
		}
		yield break;
	}
	public IEnumerable		CloseCharSkillWnd()
	{
		GeneralWnd<CharSkillWnd>.DestroyWnd();
		yield break;
	}
	/// <summary>
	/// Opens PartyWnd without showing it. The party steps below fill it with data and show it.
	/// </summary>
	public IEnumerable		CreatePartyWnd()
	{
		if (GeneralWnd<PartyWnd>.g_Self == null)
		{
			foreach (object _obj in MainScreen.ClosingCo())
			{
				yield return null;
			}
			MainScreen.CloseWnd();

			GeneralWnd<PartyWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/PartyWnd/PartyWnd");
			AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
		}
	}
	/// <summary>
	/// Builds a party update locally for the first single-mode stage, in slot 1, with the player
	/// alone as manager, and shows it. The first existing player entry has its data cleared before
	/// the update.
	/// </summary>
	public IEnumerable		PartySinglePlayer()
	{
		B2C_UpdateParty send = new B2C_UpdateParty();
		send.stage = XmlData<uint, _STAGE_>.All.First(data => { return data.m_Mode == B2C_CreateBattle.Mode.Single; }).id;
		send.aid = 0;
		send.slot = 1;
		send.characters = new DB_PartyObj[1];
		send.characters[0] = new DB_PartyObj();
		send.characters[0].aid = GData.g_PlayerData.GetAccountData.aid;
		send.characters[0].name = GData.g_PlayerData.Name;
		send.characters[0].country = GData.g_PlayerData.GetAccountData.country;
		send.characters[0].Class = GData.g_PlayerData.ClassData.index;
		send.characters[0].boss = false;
		send.characters[0].manager = true;
		send.characters[0].character = GData.g_PlayerData.GetAccountData.play_character;
		if (GeneralWnd<PartyWnd>.g_Self.m_Players.Count > 0)
		{
			GeneralWnd<PartyWnd>.g_Self.m_Players[0].m_Data = null;
		}
		GeneralWnd<PartyWnd>.g_Self.SetData(send);
		GeneralWnd<PartyWnd>.g_Self.ObjShow(true);
		yield break;
	}
	/// <summary>
	/// Leaves the tutorial-driven scene for a real battle. If no BattleWnd exists, it fades through
	/// a Loading window and removes the local network task. It then asks for a tutorial battle
	/// until BattleWnd appears, resending after every 15 s without one.
	/// </summary>
	public IEnumerable		CreateSingleBattle()
	{
		if (GeneralWnd<BattleWnd>.g_Self == null)
		{
			foreach (object _obj in MainScreen.ClosingCo())
			{
				yield return null;
			}

			if (GeneralWnd<Loading>.g_Self == null)
			{
				GeneralWnd<Loading>.Create(GameMainObj.g_Self.transform, "ResGUI/LoadingWnd/Loading");
				GeneralWnd<Loading>.g_Self.ObjShow(true);
			}

			foreach (object _obj in MainScreen.OpeningCo(true))
			{
				yield return null;
			}

			TutorialNetworkTask network = GetComponent<TutorialNetworkTask>();
			if (network != null)
			{
				// Removed at once instead of at frame end, so GetComponent checks later in this
				// frame already find nothing.
				DestroyImmediate(network);
			}
		}
		while (GeneralWnd<BattleWnd>.g_Self == null)
		{
			C2B_CreateTutorialBattle send = new C2B_CreateTutorialBattle();
			NetworkTask.ConnBypass.Send(send);

			float now = Time.realtimeSinceStartup;
			while (GeneralWnd<BattleWnd>.g_Self == null && Time.realtimeSinceStartup - now < 15.0f)
			{
				yield return null;
			}
		}

		// The tutorial canvas stays hidden during the real battle's countdown and returns only
		// after the state leaves Keep.
		GetComponent<Canvas>().enabled = false;
		while (GeneralWnd<BattleWnd>.g_Self.State == B2C_UpdateBattle.State.Keep)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Sets up the local MVP scene: it attaches a TutorialNetworkTask and loads Map02 as the active
	/// scene if needed. If no BattleWnd exists, it builds a local battle for stage 90002 with the
	/// player and the boss. It then forces the MVP state and waits for the screenshot panel and the
	/// fade to finish.
	/// </summary>
	public IEnumerable		CreateMVPBattle()
	{
		if (GetComponent<TutorialNetworkTask>() == null)
		{
			gameObject.AddComponent<TutorialNetworkTask>();
		}
	
		if (!SceneManager.GetSceneByName("Map02").isLoaded)
		{
			AsyncOperation async = SceneManager.LoadSceneAsync("Map02", LoadSceneMode.Additive);

			if (GeneralWnd<Loading>.g_Self == null)
			{
				GeneralWnd<Loading>.Create(GameMainObj.g_Self.transform, "ResGUI/LoadingWnd/Loading");
			}
			GeneralWnd<Loading>.g_Self.ObjShow(true);

			if (MainScreen.g_Mask.a > 0.0f)
			{
				foreach (object _obj in MainScreen.OpeningCo(false))
				{
					if (GeneralWnd<Loading>.g_Self != null)
					{
						GeneralWnd<Loading>.g_Self.SetProgress(async.progress);
					}
					yield return null;
				}
			}

			while (!async.isDone)
			{
				if (GeneralWnd<Loading>.g_Self != null)
				{
					GeneralWnd<Loading>.g_Self.SetProgress(async.progress);
				}
				yield return null;
			}
			// Made active after loading so Map02 is the active scene for what follows.
			SceneManager.SetActiveScene(SceneManager.GetSceneByName("Map02"));
		}

		if (GeneralWnd<BattleWnd>.g_Self == null)
		{
			B2C_CreateBattle send = new B2C_CreateBattle();
			send.stage = 90002;
			send.mode = 0;
			send.server_time = GData.g_PlayerData.GetTime();
			send.ready = GData.g_PlayerData.GetTime();
			send.dead_line = DateTime.MaxValue;
			
			// This is the only place m_GeoData is assigned. Init runs before the first triangle
			// lookup below.
			m_GeoData = XmlData<uint, _GEOMETRY_>.GetData(90002);
			m_GeoData.Init();

			m_Self = new DB_StageCharacter();
			m_Self.aid = GData.g_PlayerData.GetAccountData.aid;
			m_Self.color = 20;
			m_Self.triangle = 672;
			m_Self.t0 = 0.0f;
			m_Self.position = m_GeoData.m_Centers[m_Self.triangle];
			// Both characters start on fixed triangles, 672 and 971, facing the direction from the
			// center to the third vertex, as in the Create* steps.
			m_Self.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Self.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Self.triangle];
			m_Self.tangent.Normalize();
			m_Self.character = GData.g_PlayerData.GetAccountData.play_character;
			m_Self.name = GData.g_PlayerData.Name;
			m_Self.animation = 0;

			m_Boss = new DB_StageCharacter();
			m_Boss.aid = Utility.lUnique;
			m_Boss.color = 16;
			m_Boss.triangle = 971;
			m_Boss.t0 = 0.0f;
			m_Boss.position = m_GeoData.m_Centers[m_Boss.triangle];
			m_Boss.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Boss.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Boss.triangle];
			m_Boss.tangent.Normalize();
			m_Boss.character = GData.g_PlayerData.GetAccountData.play_boss;
			m_Boss.name = string.Empty;
			m_Boss.animation = 0;
			
			m_Stone = null;

			send.players = new DB_StageCharacter[] { m_Self, m_Boss };
			send.realPlayers = GetRealPlayer();

			GeneralWnd<BattleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/BattleWnd/BattleWnd");
			GeneralWnd<BattleWnd>.g_Self.SetData(send, m_GeoData);
			GeneralWnd<BattleWnd>.g_Self.ObjShow(true);
		}

		// Sends the MVP state once, with the boss on animation 4, unless the battle has already
		// reached KillBoss or MVP.
		if (GeneralWnd<BattleWnd>.g_Self.State != B2C_UpdateBattle.State.KillBoss &&
			GeneralWnd<BattleWnd>.g_Self.State != B2C_UpdateBattle.State.MVP)
		{
			m_Boss.animation = 4;
			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.MVP;
			send.updated_players = new DB_StageCharacter[] { m_Boss };
			GeneralWnd<BattleWnd>.g_Self.SetData(send);
		}

		GetComponent<Canvas>().enabled = true;
		// Raycasts stay off until TakeScreenShot turns them back on.
		GameMainObj.CanvasRaycast = false;
		while (!GeneralWnd<BattleWnd>.g_Self.m_ScreenShots.gameObject.activeSelf)
		{
			yield return null;
		}

		while (MainScreen.Opening)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Re-enables raycasts and waits for the take-screenshot button to become disabled. It then
	/// hides all tutorial overlays and waits for the exit button.
	/// </summary>
	public IEnumerable		TakeScreenShot()
	{
		GameMainObj.CanvasRaycast = true;
		while (GeneralWnd<BattleWnd>.g_Self.m_TakeScreenShotBtn.enabled)
		{
			yield return null;
		}
		m_CommentBg.gameObject.SetActive(false);
		m_Mask.gameObject.SetActive(false);
		m_Mark.gameObject.SetActive(false);
		m_Arrow.gameObject.SetActive(false);
		while (!GeneralWnd<BattleWnd>.g_Self.m_ExitScreenShotBtn.isActiveAndEnabled)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Blocks raycasts, takes the screenshot unless the picture is already shown, and waits for the
	/// exit button.
	/// </summary>
	public IEnumerable		CreateScreenShot()
	{
		GameMainObj.CanvasRaycast = false;
		if (!GeneralWnd<BattleWnd>.g_Self.m_ScreenPic.isActiveAndEnabled)
		{
			GeneralWnd<BattleWnd>.g_Self.UI_TakeScreenShot();
		}
		while (!GeneralWnd<BattleWnd>.g_Self.m_ExitScreenShotBtn.isActiveAndEnabled)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Asks with the step's comment as the question. On no, the step ends. On yes, it removes the
	/// network task, runs the share routine that matches the stored login type, waits for the
	/// Loading and Tip windows to close, and re-attaches the task if it is missing.
	/// </summary>
	public IEnumerable		ShareScreenShot()
	{
		bool yes = false;
		YesNoWnd.Create(m_Data.comment[GameMainObj.GetLanguage], () =>
		{
			yes = true;
		}, null);
		while (GeneralWnd<YesNoWnd>.g_Self != null)
		{
			yield return null;
		}
		if (!yes)
		{
			yield break;
		}
		
		TutorialNetworkTask network = GetComponent<TutorialNetworkTask>();
		if (network != null)
		{
			Destroy(network);
		}

		// Twitter logins use a separate share routine. Every other value, listed or not, falls to
		// the default routine.
		LOGIN_TYPE loginType = (LOGIN_TYPE)PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType);
		switch (loginType)
		{
			case LOGIN_TYPE.TALVOVIA:
			case LOGIN_TYPE.GOOGLE:
			case LOGIN_TYPE.FACEBOOK:
			case LOGIN_TYPE.GUEST:
			default:
				foreach (object _obj in GeneralWnd<BattleWnd>.g_Self.ShareScreenShotCo())
				{
					yield return null;
				}
				break;
			case LOGIN_TYPE.TWITTER:
				foreach (object _obj in GeneralWnd<BattleWnd>.g_Self.ShareScreenShotCo_Twitter())
				{
					yield return null;
				}
				break;
		}
		
		while (GeneralWnd<LoadingWnd>.g_Self != null || GeneralWnd<TipWnd>.g_Self != null)
		{
			yield return null;
		}

		network = GetComponent<TutorialNetworkTask>();
		if (network == null)
		{
			network = gameObject.AddComponent<TutorialNetworkTask>();
		}
	}
	/// <summary>
	/// Same as PartySinglePlayer but for the first multi-mode stage, in slot 6, with a fresh party
	/// aid.
	/// </summary>
	public IEnumerable		PartyPlayer()
	{
		B2C_UpdateParty send = new B2C_UpdateParty();
		send.stage = XmlData<uint, _STAGE_>.All.First(data => { return data.m_Mode == B2C_CreateBattle.Mode.Multiple; }).id;
		send.aid = Utility.lUnique;
		send.slot = 6;
		send.characters = new DB_PartyObj[1];
		send.characters[0] = new DB_PartyObj();
		send.characters[0].aid = GData.g_PlayerData.GetAccountData.aid;
		send.characters[0].name = GData.g_PlayerData.Name;
		send.characters[0].country = GData.g_PlayerData.GetAccountData.country;
		send.characters[0].Class = GData.g_PlayerData.ClassData.index;
		send.characters[0].boss = false;
		send.characters[0].manager = true;
		send.characters[0].character = GData.g_PlayerData.GetAccountData.play_character;
		if (GeneralWnd<PartyWnd>.g_Self.m_Players.Count > 0)
		{
			GeneralWnd<PartyWnd>.g_Self.m_Players[0].m_Data = null;
		}
		GeneralWnd<PartyWnd>.g_Self.SetData(send);
		GeneralWnd<PartyWnd>.g_Self.ObjShow(true);
		yield break;
	}
	/// <summary>
	/// Shows the player as boss in a multi-mode party. It does not clear the first entry's data,
	/// and it waits until that entry can be clicked.
	/// </summary>
	public IEnumerable		AniPartyBoss()
	{
		B2C_UpdateParty send = new B2C_UpdateParty();
		send.stage = XmlData<uint, _STAGE_>.All.First(data => { return data.m_Mode == B2C_CreateBattle.Mode.Multiple; }).id;
		send.aid = Utility.lUnique;
		send.slot = 6;
		send.characters = new DB_PartyObj[1];
		send.characters[0] = new DB_PartyObj();
		send.characters[0].aid = GData.g_PlayerData.GetAccountData.aid;
		send.characters[0].name = GData.g_PlayerData.Name;
		send.characters[0].country = GData.g_PlayerData.GetAccountData.country;
		send.characters[0].Class = GData.g_PlayerData.ClassData.index;
		send.characters[0].boss = true;
		send.characters[0].manager = true;
		send.characters[0].character = GData.g_PlayerData.GetAccountData.play_boss;
		GeneralWnd<PartyWnd>.g_Self.SetData(send);
		GeneralWnd<PartyWnd>.g_Self.ObjShow(true);

		// One frame passes before CanClick is checked, after SetData and ObjShow.
		yield return null;
		while (!GeneralWnd<PartyWnd>.g_Self.m_Players[0].CanClick)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Same party as AniPartyBoss, but it clears the first entry's data first and returns without
	/// waiting.
	/// </summary>
	public IEnumerable		PartyBoss()
	{
		B2C_UpdateParty send = new B2C_UpdateParty();
		send.stage = XmlData<uint, _STAGE_>.All.First(data => { return data.m_Mode == B2C_CreateBattle.Mode.Multiple; }).id;
		send.aid = Utility.lUnique;
		send.slot = 6;
		send.characters = new DB_PartyObj[1];
		send.characters[0] = new DB_PartyObj();
		send.characters[0].aid = GData.g_PlayerData.GetAccountData.aid;
		send.characters[0].name = GData.g_PlayerData.Name;
		send.characters[0].country = GData.g_PlayerData.GetAccountData.country;
		send.characters[0].Class = GData.g_PlayerData.ClassData.index;
		send.characters[0].boss = true;
		send.characters[0].manager = true;
		send.characters[0].character = GData.g_PlayerData.GetAccountData.play_boss;
		if (GeneralWnd<PartyWnd>.g_Self.m_Players.Count > 0)
		{
			GeneralWnd<PartyWnd>.g_Self.m_Players[0].m_Data = null;
		}
		GeneralWnd<PartyWnd>.g_Self.SetData(send);
		GeneralWnd<PartyWnd>.g_Self.ObjShow(true);
		yield break;
	}
	/// <summary>
	/// Used as a preprocess name. SetComment also checks for this name, so the button stays hidden
	/// after the comment is placed.
	/// </summary>
	public IEnumerable		HideSkip()
	{
		m_Skip.gameObject.SetActive(false);
		yield break;
	}

	// Battle
	protected override void Update()
	{
		// Bullets
		for (int i = 0; i < m_Bullets.Count; ++i)
		{
			// Bullets still within their life time are left alone. Expired ones are sent as
			// removed.
			if (Time.realtimeSinceStartup < m_Bullets[i].life)
			{
				continue;
			}

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[] { m_Bullets[i].aid };
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[0];
			send.updated_ui = m_StageUI;

			// The index is decremented after RemoveAt so the element that shifted into this slot
			// is not skipped. The bullet leaves the list even when no BattleWnd exists to receive
			// the message.
			m_Bullets.RemoveAt(i--);

			if (GeneralWnd<BattleWnd>.g_Self != null)
			{
				GeneralWnd<BattleWnd>.g_Self.SetData(send);
			}
		}

		// Pad2
		if (m_Pad2.activeSelf && GeneralWnd<BattleWnd>.g_Self != null && GeneralWnd<BattleWnd>.g_Self.m_Stick2.enabled)
		{
			// While the cast pad is in use, the skill preview points along the stick's offset from
			// the pad, turned into a stage direction by CalcBinormal.
			GeneralWnd<BattleWnd>.g_Self.UpdateSkillPreview(GeneralWnd<BattleWnd>.g_Self.CalcBinormal(GeneralWnd<BattleWnd>.g_Self.m_Stick2.transform.position - m_Pad2.transform.position).normalized, XmlData<uint, _CHARACTER_>.GetData(9999).skill);
		}
	}
	/// <summary>
	/// Returns the geometry's path direction, flipped when it points away from the target. Example:
	/// a result of (-1, 0, 0) toward a target at +x comes back as (1, 0, 0).
	/// </summary>
	public Vector3 FindPath(int from_triangle, Vector3 from_position, int to_triangle, Vector3 to_position)
	{
		Vector3 path = m_GeoData.FindPath(from_triangle, from_position, to_triangle, to_position);
		if (Vector3.Dot(path, to_position - from_position) >= 0.0f)
		{
			return path;
		}
		return -path;
	}

	/// <summary>
	/// Lists m_Self and m_Stone, whichever exist, as connected real players with character 9999.
	/// Each is marked as stone when its color is 21.
	/// </summary>
	protected DB_StageRealPlayer[] GetRealPlayer()
	{
		List<DB_StageRealPlayer> ret = new List<DB_StageRealPlayer>();
		if (m_Self != null)
		{
			ret.Add(new DB_StageRealPlayer() { aid = m_Self.aid, isConnected = true, isStone = m_Self.color == 21, charXid = 9999 });
		}
		if (m_Stone != null)
		{
			ret.Add(new DB_StageRealPlayer() { aid = m_Stone.aid, isConnected = true, isStone = m_Stone.color == 21, charXid = 9999 });
		}
		return ret.ToArray();
	}
	/// <summary>
	/// Applies a movement message locally. The player's triangle and position are first taken from
	/// BattleWnd's displayed player, so the simulation restarts from what is on screen.
	/// </summary>
	public void OnC2B_BattleAcceleration(C2B_BattleAcceleration protocol)
	{
		_CHARACTER_ chardata = XmlData<uint, _CHARACTER_>.GetData(9999);

		m_Self.triangle = GeneralWnd<BattleWnd>.g_Self.m_Self.m_Data.triangle;
		m_Self.position = GeneralWnd<BattleWnd>.g_Self.m_Self.Transform.position;
		m_Self.t0 = 0.0f;
		
		// A zero binormal means the stick was released: the animation returns to idle and the
		// tangent is passed through Utility.ClampDistance with 10.
		if (protocol.binormal.sqrMagnitude <= 0.0f)
		{
			m_Self.animation = 0;
			Utility.ClampDistance(10.0f, ref m_Self.tangent);
		}
		else
		{
			m_Self.animation = 2;
			// The move direction is the binormal crossed with the face normal, normalized and then
			// scaled to character 9999's normal_speed.
			m_Self.tangent = Vector3.Cross(protocol.binormal, m_GeoData.m_FaceNormals[m_Self.triangle]);
			m_Self.tangent.Normalize();
			m_Self.tangent = m_Self.tangent * ((float)chardata.normal_speed);
		}

		// Bit 2 of buff_flag is set while the player stands on any grass triangle and removed
		// elsewhere. Other bits are left as they were.
		int FLAG = m_Self.buff_flag;
		if (m_Grass1.Contains(m_Self.triangle))
		{
			Utility.AddFlag(ref FLAG, 2);
		}
		else if(m_Grass2.Contains(m_Self.triangle))
		{
			Utility.AddFlag(ref FLAG, 2);
		}
		else
		{
			Utility.RemoveFlag(ref FLAG, 2);
		}
		m_Self.buff_flag = FLAG;

		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Self };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);
	}
	/// <summary>
	/// Maps the aim direction relative to the character's facing onto 0 to 127. The atan2 result in
	/// [-π, π] is shifted by π and scaled by 127 / 2π. A zero binormal returns 63.5, the midpoint.
	/// </summary>
	protected float CalcCastkAngle(DB_StageCharacter data, Vector3 binormal)
	{
		if (binormal == Vector3.zero)
		{
			return 63.5f;
		}

		Vector3 normal = Vector3.Cross(binormal, m_GeoData.m_FaceNormals[data.triangle]);
		binormal = Vector3.Cross(m_GeoData.m_FaceNormals[data.triangle], data.tangent);
		normal.Normalize();

		float cosAngle = Vector3.Dot(data.tangent.normalized, normal);
		float sinAngle = Vector3.Dot(binormal.normalized, normal);
		// Example: aiming straight along the facing gives cos 1 and sin 0, so atan2 is 0 and the
		// result is π × 127 / 2π = 63.5.
		return (float)((Math.Atan2(sinAngle, cosAngle) + Math.PI) * 127.0 / 2.0 / Math.PI);
	}
	/// <summary>
	/// Fires character 9999's skill. It adds a bullet from the displayed player position along the
	/// aim direction, advances the player to now, and sends both updates together.
	/// </summary>
	public void OnC2B_BattleCast(C2B_BattleCast protocol)
	{
		_CHARACTER_ chardata = XmlData<uint, _CHARACTER_>.GetData(9999);
		_SKILL_ skilldata = XmlData<uint, _SKILL_>.GetData(chardata.skill);

		DB_BulletObj bullet = new DB_BulletObj();
		bullet.aid = Utility.lUnique;
		bullet.color = 7;
		bullet.triangle = m_Self.triangle;
		bullet.position = GeneralWnd<BattleWnd>.g_Self.m_Self.Transform.position;
		bullet.tangent = Vector3.Cross(protocol.binormal, m_GeoData.m_FaceNormals[m_Self.triangle]);
		bullet.tangent.Normalize();
		bullet.tangent *= (float)skilldata.cast_param[3];
		bullet.cast_skill = (int)skilldata.id;
		// Example: cast_param[2] of 600 with cast_param[3] of 300 gives a bullet speed of 300 and
		// a life of 2 s.
		bullet.life = Time.realtimeSinceStartup + (float)skilldata.cast_param[2] / (float)skilldata.cast_param[3];
		m_Bullets.Add(bullet);

		m_Self = new DB_StageCharacter(m_Self.ToString());
		if (m_Self.t0 > 0.0f)
		{
			m_Self.position += m_Self.tangent * (Time.realtimeSinceStartup - m_Self.t0);
		}
		m_Self.t0 = 0.0f;
		// The sign alternates on each cast: 0 becomes id, id becomes -id, and -id becomes id.
		// Consecutive casts therefore always differ.
		m_Self.cast_skill = m_Self.cast_skill <= 0 ? (int)skilldata.id : -(int)skilldata.id;
		m_Self.cast_angle = (sbyte)CalcCastkAngle(m_Self, protocol.binormal);

		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[] { bullet };
		send.updated_players = new DB_StageCharacter[] { m_Self };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);
	}
	/// <summary>
	/// Lets the player run from the boss, character 102. Every 0.2 s the boss repaths toward the
	/// player and fires a bullet at them. The loop ends when the boss comes within the sum of both
	/// radii, or when any bullet comes within the player's radius plus _VALUE_ 202.
	/// </summary>
	public IEnumerable		EscapeBoss()
	{
		m_Pad1.SetActive(true);
		m_Pad2.SetActive(true);

		float cd = Time.realtimeSinceStartup;
		_CHARACTER_ bossdata = XmlData<uint, _CHARACTER_>.GetData(102);
		_SKILL_ bossskill = XmlData<uint, _SKILL_>.GetData(bossdata.skill);
		float selfradius = XmlData<uint, _CHARACTER_>.GetData(9999).radius + bossdata.radius;
		float boomradius = XmlData<uint, _CHARACTER_>.GetData(9999).radius + _VALUE_.GetValue(202u);
		while ((m_Boss.position - m_Self.position).sqrMagnitude >= selfradius * selfradius)
		{
			int i = 0;
			// Looks for the first bullet inside the blast radius. If one is found, i stays below
			// Count and the outer loop exits.
			for (; i < m_Bullets.Count; ++i)
			{
				if ((m_Bullets[i].position - m_Self.position).sqrMagnitude < boomradius * boomradius)
				{
					break;
				}
			}
			if (i < m_Bullets.Count)
			{
				break;
			}
			
			if (Time.realtimeSinceStartup >= cd)
			{
				m_Boss = new DB_StageCharacter(m_Boss.ToString());
				if (m_Boss.t0 > 0.0f)
				{
					m_Boss.position += m_Boss.tangent * (Time.realtimeSinceStartup - m_Boss.t0);
				}
				m_Boss.tangent = FindPath(m_Boss.triangle, m_Boss.position, m_Self.triangle, m_Self.position);
				m_Boss.tangent = m_Boss.tangent * ((float)bossdata.normal_speed);
				m_Boss.t0 = 0.0f;
				m_Boss.animation = 2;
				m_Boss.cast_skill = m_Boss.cast_skill <= 0 ? (int)bossskill.id : -(int)bossskill.id;

				DB_BulletObj bullet = new DB_BulletObj();
				bullet.aid = Utility.lUnique;
				bullet.color = 8;
				bullet.triangle = m_Boss.triangle;
				bullet.position = m_Boss.position;
				// Crossing the face normal with the offset, and then that result with the normal
				// again, keeps only the part of the offset that lies in the face. The bullet
				// therefore flies toward the player along the surface.
				bullet.tangent = Vector3.Cross(m_GeoData.m_FaceNormals[m_Boss.triangle], m_Self.position - m_Boss.position);
				bullet.tangent = Vector3.Cross(bullet.tangent, m_GeoData.m_FaceNormals[m_Boss.triangle]);
				bullet.tangent.Normalize();
				bullet.tangent *= (float)bossskill.cast_param[3];
				bullet.cast_skill = (int)bossskill.id;
				bullet.life = Time.realtimeSinceStartup + (float)bossskill.cast_param[2] / (float)bossskill.cast_param[3];
				m_Bullets.Add(bullet);

				B2C_UpdateBattle send = new B2C_UpdateBattle();
				send.state = (int)B2C_UpdateBattle.State.Keep;
				send.invisible = new long[0];
				send.removed = new long[0];
				send.updated = new DB_StageObj[] { bullet };
				send.updated_players = new DB_StageCharacter[] { m_Boss };
				send.updated_ui = m_StageUI;
				GeneralWnd<BattleWnd>.g_Self.SetData(send);

				cd += 0.2f;
			}

			yield return null;
		}

		// Stops both characters. Only the boss is sent; the player's cleared state goes out with
		// the next update that includes m_Self.
		m_Boss.t0 = 0.0f;
		Utility.ClampDistance(10.0f, ref m_Boss.tangent);
		m_Boss.animation = 0;
		m_Self.t0 = 0.0f;
		m_Self.animation = 0;
		Utility.ClampDistance(10.0f, ref m_Self.tangent);

		B2C_UpdateBattle send1 = new B2C_UpdateBattle();
		send1.state = (int)B2C_UpdateBattle.State.Keep;
		send1.invisible = new long[0];
		send1.removed = new long[0];
		send1.updated = new DB_StageObj[0];
		send1.updated_players = new DB_StageCharacter[] { m_Boss };
		send1.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send1);

		m_Pad1.SetActive(false);
		m_Pad2.SetActive(false);
		UI_EndDragPad1(null);
		UI_EndDragPad2(null);
	}
	public IEnumerable		CreateReviveWnd()
	{
		GeneralWnd<BattleWnd>.g_Self.UI_ReviveBtn();
		yield break;
	}
	public IEnumerable		CloseReviveWnd()
	{
		GeneralWnd<ReviveWnd>.DestroyWnd();
		yield break;
	}
	/// <summary>
	/// buff_flag is overwritten with 128, which replaces every other bit, before BattleWnd's
	/// help-self action runs.
	/// </summary>
	public IEnumerable		HelpSelf()
	{
		m_Self.buff_flag = 128;

		B2C_UpdateBattle send1 = new B2C_UpdateBattle();
		send1.state = (int)B2C_UpdateBattle.State.Keep;
		send1.invisible = new long[0];
		send1.removed = new long[0];
		send1.updated = new DB_StageObj[0];
		send1.updated_players = new DB_StageCharacter[] { m_Self };
		send1.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send1);
		GeneralWnd<BattleWnd>.g_Self.UI_HelpSelf();
		yield break;
	}
	public IEnumerable		MaskSelf()
	{
		// Same projection as MaskMonster, centered on the player.
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Self.position + m_GeoData.m_FaceNormals[m_Self.triangle] * 800.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-80.0f, 80.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 160, 160);
		yield break;
	}
	/// <summary>
	/// Sets up a friend as character 9999, with color 19 and water in slot 0, on the farther of
	/// triangles 134 and 231. An existing m_Stone with another color is switched to these values in
	/// place.
	/// </summary>
	public IEnumerable		CreateFriend()
	{
		if (m_Stone == null)
		{
			m_Stone = new DB_StageCharacter();
			m_Stone.aid = 1;
			m_Stone.color = 19;
			if ((m_Self.position - m_GeoData.m_Centers[134]).sqrMagnitude > (m_Self.position - m_GeoData.m_Centers[231]).sqrMagnitude)
			{
				m_Stone.triangle = 134;
			}
			else
			{
				m_Stone.triangle = 231;
			}
			m_Stone.t0 = 0.0f;
			m_Stone.position = m_GeoData.m_Centers[m_Stone.triangle];
			m_Stone.tangent = m_GeoData.m_Vertices[m_GeoData.m_Triangles[m_Stone.triangle * 3 + 2]] - m_GeoData.m_Centers[m_Stone.triangle];
			m_Stone.tangent.Normalize();
			m_Stone.character = 9999u;
			m_Stone.name = string.Empty;
			m_Stone.animation = 0;
			m_Stone.matter0 = 2;
			m_Stone.matter1 = 0;

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Stone };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);

			B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
			send3.realPlayers = GetRealPlayer();
			GeneralWnd<BattleWnd>.g_Self.SetData(send3);
		}
		else if(m_Stone.color != 19)
		{
			m_Stone.t0 = 0.0f;
			m_Stone.color = 19;
			m_Stone.matter0 = 2;
			m_Stone.matter1 = 0;

			B2C_UpdateBattle send = new B2C_UpdateBattle();
			send.state = (int)B2C_UpdateBattle.State.Keep;
			send.invisible = new long[0];
			send.removed = new long[0];
			send.updated = new DB_StageObj[0];
			send.updated_players = new DB_StageCharacter[] { m_Stone };
			send.updated_ui = m_StageUI;
			GeneralWnd<BattleWnd>.g_Self.SetData(send);

			B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
			send3.realPlayers = GetRealPlayer();
			GeneralWnd<BattleWnd>.g_Self.SetData(send3);
		}
		yield break;
	}
	public IEnumerable		MaskStone()
	{
		// Same projection as MaskMonster, centered on m_Stone.
		Vector3 pos = GeneralWnd<BattleWnd>.g_Self.m_SceneCamera.WorldToScreenPoint(m_Stone.position + m_GeoData.m_FaceNormals[m_Stone.triangle] * 800.0f);
		pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(pos) + new Vector3(-80.0f, 80.0f, 0.0f);
		m_MaskRect = new Vector4(pos.x, pos.y, 160, 160);
		yield break;
	}
	/// <summary>
	/// Walks m_Stone to the player until it is within twice the stone's radius. It then revives the
	/// player, with color 19 and buff_flag 4, in a single message, and runs the stone off into
	/// grass triangle 156 as ReviveTakeGrass does.
	/// </summary>
	public IEnumerable		ReviveSelf()
	{
		SetMask(Vector4.zero);
		if (MainScreen.g_Mask.a > 0.0f)
		{
			foreach (object _obj in MainScreen.OpeningCo(false))
			{
				yield return null;
			}
		}

		_CHARACTER_ stonedata = XmlData<uint, _CHARACTER_>.GetData(9999);
		float r = stonedata.radius * 2.0f;
		float cd = Time.realtimeSinceStartup;
		m_Mask.gameObject.SetActive(false);
		m_Skip.gameObject.SetActive(false);
		while ((m_Self.position - m_Stone.position).sqrMagnitude > r * r)
		{
			if (Time.realtimeSinceStartup >= cd)
			{
				if (m_Stone.t0 > 0.0f)
				{
					m_Stone.position += m_Stone.tangent * (Time.realtimeSinceStartup - m_Stone.t0);
				}
				m_Stone.tangent = FindPath(m_Stone.triangle, m_Stone.position, m_Self.triangle, m_Self.position);
				m_Stone.tangent = m_Stone.tangent * ((float)stonedata.normal_speed);
				m_Stone.t0 = 0.0f;
				m_Stone.animation = 2;

				B2C_UpdateBattle send = new B2C_UpdateBattle();
				send.state = (int)B2C_UpdateBattle.State.Keep;
				send.invisible = new long[0];
				send.removed = new long[0];
				send.updated = new DB_StageObj[0];
				send.updated_players = new DB_StageCharacter[] { m_Stone };
				send.updated_ui = m_StageUI;
				GeneralWnd<BattleWnd>.g_Self.SetData(send);

				cd += 0.2f;
			}
			yield return null;
		}

		// The flag value 32 goes out only with this update and is reset to 0 right after, so later
		// messages do not repeat it.
		m_StageUI.flag = 32;
		m_Self = new DB_StageCharacter(m_Self.ToString());
		m_Self.color = 19;
		m_Self.buff_flag = 4;
		m_Self.animation = 0;
		if (m_Stone.t0 > 0.0f)
		{
			m_Stone.position += m_Stone.tangent * (Time.realtimeSinceStartup - m_Stone.t0);
		}
		m_Stone.t0 = 0.0f;
		m_Stone.matter0 = 0;
		m_Stone.matter1 = 0;

		B2C_UpdateBattle send1 = new B2C_UpdateBattle();
		send1.state = (int)B2C_UpdateBattle.State.Keep;
		send1.invisible = new long[0];
		send1.removed = new long[0];
		send1.updated = new DB_StageObj[0];
		send1.updated_players = new DB_StageCharacter[] { m_Self, m_Stone };
		send1.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send1);
		m_StageUI.flag = 0;

		B2C_UpdateRealPlayer send3 = new B2C_UpdateRealPlayer();
		send3.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send3);

		// 도망
		float speed = XmlData<uint, _CHARACTER_>.GetData(9999).normal_speed * _VALUE_.GetValue(209u) / 100.0f;
		// cd restarts from now, so the escape begins with an immediate path update.
		cd = Time.realtimeSinceStartup;
		while (m_Stone.triangle != 156)
		{
			if (Time.realtimeSinceStartup >= cd)
			{
				if (m_Stone.t0 > 0.0f)
				{
					m_Stone.position += m_Stone.tangent * (Time.realtimeSinceStartup - m_Stone.t0);
				}
				m_Stone.tangent = FindPath(m_Stone.triangle, m_Stone.position, 156, m_GeoData.m_Centers[156]);
				m_Stone.tangent = m_Stone.tangent * ((float)speed);
				m_Stone.t0 = 0.0f;
				m_Stone.animation = 2;

				B2C_UpdateBattle send = new B2C_UpdateBattle();
				send.state = (int)B2C_UpdateBattle.State.Keep;
				send.invisible = new long[0];
				send.removed = new long[0];
				send.updated = new DB_StageObj[0];
				send.updated_players = new DB_StageCharacter[] { m_Stone };
				send.updated_ui = m_StageUI;
				GeneralWnd<BattleWnd>.g_Self.SetData(send);

				cd += 0.2f;
			}
			yield return null;
		}

		AudioManager.g_Self.PlaySound("ResDATA/SOUND/grass");
		B2C_UpdateBattle send2 = new B2C_UpdateBattle();
		send2.state = (int)B2C_UpdateBattle.State.Keep;
		send2.invisible = new long[0];
		send2.removed = new long[] { m_Stone.aid };
		m_Stone = null;
		send2.updated = new DB_StageObj[0];
		send2.updated_players = new DB_StageCharacter[0];
		send2.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send2);

		B2C_UpdateRealPlayer send4 = new B2C_UpdateRealPlayer();
		send4.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send4);
	}
	/// <summary>
	/// Edits m_Self in place instead of on a copy, then sends it along with the real-player list.
	/// </summary>
	public IEnumerable		TransparentSelf()
	{
		m_Self.color = 19;
		m_Self.buff_flag = 4;
		m_Self.animation = 0;

		B2C_UpdateBattle send1 = new B2C_UpdateBattle();
		send1.state = (int)B2C_UpdateBattle.State.Keep;
		send1.invisible = new long[0];
		send1.removed = new long[0];
		send1.updated = new DB_StageObj[0];
		send1.updated_players = new DB_StageCharacter[] { m_Self };
		send1.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send1);

		B2C_UpdateRealPlayer send2 = new B2C_UpdateRealPlayer();
		send2.realPlayers = GetRealPlayer();
		GeneralWnd<BattleWnd>.g_Self.SetData(send2);
		yield break;
	}
	/// <summary>
	/// Shows the preview for character 9999's first skill with a zero direction.
	/// </summary>
	public IEnumerable		UpdateSkillPreview()
	{
		_CHARACTER_ chardata = XmlData<uint, _CHARACTER_>.GetData(9999);
		GeneralWnd<BattleWnd>.g_Self.UpdateSkillPreview(Vector3.zero, chardata.skills[0]);
		yield break;
	}
	/// <summary>
	/// Shows the skill pad until UI_CastSkill reports a release.
	/// </summary>
	public IEnumerable		DragSkill()
	{
		m_ReleaseSkill = false;
		m_PadSkill.SetActive(true);
		while (!m_ReleaseSkill)
		{
			yield return null;
		}
		m_PadSkill.SetActive(false);
	}
	/// <summary>
	/// Puts character 9999's first skill on cooldown until DateTime.MaxValue. The update goes out
	/// on a copy of the player, and m_Self is restored to the original instance afterwards.
	/// </summary>
	public IEnumerable		CooldownSkill()
	{
		_CHARACTER_ chardata = XmlData<uint, _CHARACTER_>.GetData(9999);

		m_StageUI.cooldown_skills = new uint[] { chardata.skills[0] };
		m_StageUI.cooldown_times = new DateTime[] { DateTime.MaxValue };

		DB_StageCharacter temp = m_Self;
		m_Self = new DB_StageCharacter(m_Self.ToString());
		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Self };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);
		m_Self = temp;
		yield break;
	}
	/// <summary>
	/// Hides the skill pad and stick and turns off the global skill shape keywords. It then sends a
	/// copy of the player casting the first skill, restores the original m_Self so its cast_skill
	/// is unchanged, and waits 0.6 s of real time.
	/// </summary>
	public IEnumerable		CastSkill()
	{
		GeneralWnd<BattleWnd>.g_Self.m_SkillPads[0].gameObject.SetActive(false);
		GeneralWnd<BattleWnd>.g_Self.m_SkillSticks[0].gameObject.SetActive(false);
		Shader.DisableKeyword("_SKILL_CYLINDER");
		Shader.DisableKeyword("_SKILL_FAN");
		Shader.DisableKeyword("_SKILL_RECT");

		_CHARACTER_ chardata = XmlData<uint, _CHARACTER_>.GetData(9999);

		DB_StageCharacter temp = m_Self;
		m_Self = new DB_StageCharacter(m_Self.ToString());
		m_Self.cast_skill = (int)chardata.skills[0];

		B2C_UpdateBattle send = new B2C_UpdateBattle();
		send.state = (int)B2C_UpdateBattle.State.Keep;
		send.invisible = new long[0];
		send.removed = new long[0];
		send.updated = new DB_StageObj[0];
		send.updated_players = new DB_StageCharacter[] { m_Self };
		send.updated_ui = m_StageUI;
		GeneralWnd<BattleWnd>.g_Self.SetData(send);

		m_Self = temp;

		float now = Time.realtimeSinceStartup;
		m_Mask.gameObject.SetActive(false);
		m_Skip.gameObject.SetActive(false);
		while (Time.realtimeSinceStartup - now < 0.6f)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Tears down the battle. It resets the time scale, hides battle UI, recycles and clears every
	/// battle object, fades out, unloads all scenes and closes the window. It then waits for all
	/// touches to lift before turning multitouch off.
	/// </summary>
	public IEnumerable		DestroyBattle()
	{
		Time.timeScale = 1.0f;
		m_Mask.gameObject.SetActive(false);
		m_Skip.gameObject.SetActive(false);
		if (GeneralWnd<BattleWnd>.g_Self != null)
		{
			GeneralWnd<BattleWnd>.g_Self.m_HilightBoss.SetActive(false);
			GeneralWnd<BattleWnd>.g_Self.m_HelpSelf.SetActive(false);
			GeneralWnd<BattleWnd>.g_Self.m_ReviveBtn.gameObject.SetActive(false);
			GeneralWnd<BattleWnd>.g_Self.SetGrayImage(false, GeneralWnd<BattleWnd>.g_Self.GrayImgs);
			GeneralWnd<ReviveWnd>.DestroyWnd();

			GeneralWnd<AudioManager>.g_Self.StopBGM();

			foreach (BattleObj _obj in GeneralWnd<BattleWnd>.g_Self.m_Objects.Values)
			{
				_obj.Recycle();
			}
			GeneralWnd<BattleWnd>.g_Self.m_Objects.Clear();

			foreach (object _obj in MainScreen.ClosingCo())
			{
				yield return null;
			}

			for (int i = SceneManager.sceneCount - 1; i >= 0; --i)
			{
				SceneManager.UnloadScene(SceneManager.GetSceneAt(i));
			}
			MainScreen.CloseWnd();
			while (Input.touchCount > 0)
			{
				yield return null;
			}
			Input.multiTouchEnabled = false;
		}
	}
	/// <summary>
	/// Builds a local win report with one entry, named after character 102 in the current language,
	/// opens ReportWnd with character 9999's data and shows it. If a report is already open,
	/// nothing happens.
	/// </summary>
	public IEnumerable		CreateReport()
	{
		if (GeneralWnd<ReportWnd>.g_Self == null)
		{
			B2C_FinishBattle send = new B2C_FinishBattle();
			send.win = true;
			send.advertisable = true; // 광고할수있는지 여부
			send.reportDatas = new DB_REPORT_DATA[1] { new DB_REPORT_DATA() };
			send.reportDatas[0].charXid = 4;
			send.reportDatas[0].name = XmlData<uint, _CHARACTER_>.GetData(102).name[GameMainObj.GetLanguage];
			send.reportDatas[0].country = GData.g_PlayerData.GetAccountData.country;

			GeneralWnd<ReportWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/ReportWnd/ReportWnd");
			ReportWnd.SetData(send, XmlData<uint, _CHARACTER_>.GetData(9999));
			GeneralWnd<ReportWnd>.g_Self.SetData();
			GeneralWnd<ReportWnd>.g_Self.ObjShow(true);
		}
		yield break;
	}
}
