/*
 * A character card on the role-creation screen. SetData loads a character record, shows its name,
 * first skill icon and a 3D model, and wires the button to choose that character in the open
 * role-creation window. RefreshTextSelf fills the labels. When a type or speed text id is zero, it
 * hides that value and moves its label out of the grid so Reposition no longer lays it out. The
 * check mark starts hidden and is toggled by Select.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CreateRoleObj : GeneralObj
{
	public Text m_CharName;
	public Text m_TypeText;
	public Text m_TypeValue;
	public Text m_SpeedText;
	public Text m_SpeedValue;
	public Text m_SkillText;
	public Image m_SkillImg;
	
	public Image m_Check;
	public Transform m_ModelTrans;
	public Button m_Button;
	public UIGrid m_Grid;

	/// <summary>
	/// SetData sets this, and RefreshTextSelf and UI_SkillBtn read it. It is 0 until SetData runs.
	/// </summary>
	uint CharXid{ get; set; }

	protected override void Ini ()
	{
		base.Ini ();
		Select (false);
	}

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		TalvoviaTool.GetString (m_TypeText, 60);
		TalvoviaTool.GetString (m_SpeedText, 61);
		TalvoviaTool.GetString (m_SkillText, 59);

		var cd = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData (CharXid);
		if (cd != null) {
			if (cd.ui_atk == 0) {
				m_TypeValue.gameObject.SetActive (false);
				// Moving the label to the grid's parent takes it out of the grid's laid-out
				// children, and the else branch puts it back.
				m_TypeText.transform.SetParent (m_Grid.transform.parent);
			} else {
				m_TypeValue.gameObject.SetActive (true);
				m_TypeText.transform.SetParent (m_Grid.transform);
				TalvoviaTool.GetString (m_TypeValue, cd.ui_atk);
			}
			if (cd.ui_speed == 0) {
				m_SpeedValue.gameObject.SetActive (false);
				m_SpeedText.transform.SetParent (m_Grid.transform.parent);
			} else {
				m_SpeedValue.gameObject.SetActive (true);
				m_SpeedText.transform.SetParent (m_Grid.transform);
				TalvoviaTool.GetString (m_SpeedValue, cd.ui_speed);
			}
		}
		
		m_Grid.Reposition ();
	}

	public void SetData (uint xid)
	{
		CharXid = xid;
		var cd = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData (xid);
		if (cd == null)
			return;
		// Only the first skill's icon is shown, and an empty skill list leaves the image as it
		// was.
		if (cd.skills.Length > 0) {
			var sd = Jalbevo.XmlData<uint, Jalbevo._SKILL_>.GetData(cd.skills[0]);
			if (sd != null) {
				TalvoviaTool.GetIcon (m_SkillImg, sd.icon);
			}
		}
		m_CharName.text = cd.name [GameMainObj.GetLanguage];
		var model = Instantiate (GameMainObj.Load<GameObject> (cd.model), m_ModelTrans);
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = Vector3.one * cd.ui_scale;
		model.transform.localRotation = new Quaternion (0, 180, 0, 0);
		TalvoviaTool.SetLayerRecursively (model, m_ModelTrans.gameObject.layer);

		// The lambda captures the xid argument rather than reading CharXid later.
		m_Button.onClick.AddListener (() => {
			AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
			if (GeneralWnd<CreateRoleWnd>.g_Self != null) {
				GeneralWnd<CreateRoleWnd>.g_Self.SelectRole (xid);
			}
		});
	}

	public void Select (bool b)
	{
		m_Check.enabled = b;
	}

	public void UI_SkillBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		GeneralWnd<CharSkillWnd>.Create (GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharSkillWnd");
		GeneralWnd<CharSkillWnd>.g_Self.SetData (CharXid);
		GeneralWnd<CharSkillWnd>.g_Self.ObjShow (true);
	}
}
