/*
 * Popup that lists up to three skills of a character, each with icon, name and description.
 * SetData fills the slots, hides the ones past the skill count, then sets the background height
 * and icon positions from that count; UI_Close plays a sound and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

using Jalbevo;


public class CharSkillWnd : GeneralWnd<CharSkillWnd>
{
	public	RectTransform	m_Bg;

	public	Image[]	m_SkillImg = new Image[3];
	public	Text[]	m_SkillName = new Text[3];
	public	Text[]	m_SkillComment = new Text[3];

	public	Transform	m_Skill_1_PosA;
	public	Transform	m_Skill_2_PosA;
	public	Transform	m_Skill_2_PosB;
	public	Transform	m_Skill_3_PosA;
	public	Transform	m_Skill_3_PosB;
	public	Transform	m_Skill_3_PosC;

	/// <summary>
	/// Background heights for one, two and three skills; no skills uses the one-skill height.
	/// </summary>
	float	SkillHeight1	{get{return 388.5f;}}
	float	SkillHeight2	{get{return 438f;}}
	float	SkillHeight3	{get{return 509f;}}

	public void SetData(uint charXid)
	{
		_CHARACTER_ charXML = XmlData<uint, _CHARACTER_>.GetData(charXid);
		if(charXML == null) return;

		for(int i = 0; i < m_SkillImg.Length; ++i)
		{
			// Hidden slots are skipped. A skill missing from the table stays visible with whatever
			// the slot showed before.
			if(i >= charXML.skills.Length) m_SkillImg[i].gameObject.SetActive(false);
			else
			{
				m_SkillImg[i].gameObject.SetActive(true);
				_SKILL_ skillXml = XmlData<uint, _SKILL_>.GetData(charXML.skills[i]);
				if(skillXml == null) continue;
				
				TalvoviaTool.GetIcon(m_SkillImg[i], skillXml.icon);
				m_SkillName[i].text = skillXml.name[GameMainObj.GetLanguage];
				m_SkillComment[i].text = skillXml.comment[GameMainObj.GetLanguage];
			}
		}

		// Lists longer than the three slots show only the first three and match no branch, so size
		// and positions stay unchanged.
		if(charXML.skills.Length == 0)
		{
			m_Bg.sizeDelta	= new Vector2(m_Bg.sizeDelta.x, SkillHeight1);
		}
		else if(charXML.skills.Length == 1)
		{
			m_Bg.sizeDelta							= new Vector2(m_Bg.sizeDelta.x, SkillHeight1);
			m_SkillImg[0].transform.position		= m_Skill_1_PosA.position;
		}
		else if(charXML.skills.Length == 2)
		{
			m_Bg.sizeDelta							= new Vector2(m_Bg.sizeDelta.x, SkillHeight2);
			m_SkillImg[0].transform.position		= m_Skill_2_PosA.position;
			m_SkillImg[1].transform.position		= m_Skill_2_PosB.position;
		}
		else if(charXML.skills.Length == 3)
		{
			m_Bg.sizeDelta							= new Vector2(m_Bg.sizeDelta.x, SkillHeight3);
			m_SkillImg[0].transform.position		= m_Skill_3_PosA.position;
			m_SkillImg[1].transform.position		= m_Skill_3_PosB.position;
			m_SkillImg[2].transform.position		= m_Skill_3_PosC.position;
		}
	}

	public void UI_Close()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
		DestroyWnd();
	}

	protected override void IniTransform()
	{
		base.IniTransform();
		// Window is placed at z = -1000 after the base setup.
		transform.position = new Vector3(0, 0, -1000);
	}
}
