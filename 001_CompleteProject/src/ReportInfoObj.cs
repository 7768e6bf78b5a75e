/*
 * One row of a battle report. SetData fills in the name, flag, coin and score gains, and head
 * image, and sets the class icon from the Score achievement at the total score, using 0 when none
 * matches. Inviting only plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class ReportInfoObj : GeneralObj
{
	public Text m_ScoreText;
	public Text m_InviteText;
	
	public Text m_Coin;
	public Text m_Score;
	public Text m_PlayerName;
	
	public Image m_Flag;
	public Image m_Head;
	public Image m_Class;
	
	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_ScoreText.GetString(132);
		m_InviteText.GetString(113);
	}
	
	public void SetData(string name, uint country, int addCoin, int addScore, int score, uint charXid)
	{
		m_PlayerName.text = name;
		m_Flag.GetCountry(country);
		_ACHIEVE_ achieve = _ACHIEVE_.FindCurrent(_ACHIEVE_.Type.Score, score);
		m_Class.GetClass(achieve==null?0:achieve.index);
		m_Coin.text = addCoin.ToString();
		m_Score.text = addScore.ToString();
		m_Head.GetHead(charXid);
	}

	public void UI_Invite()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
	}
}
