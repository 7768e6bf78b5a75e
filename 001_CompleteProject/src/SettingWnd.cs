/*
 * A settings window that builds three toggle rows in Ini, whose callbacks switch BGM, sound
 * effects and a vibrate preference. Its buttons open the announcement, language and tutorial
 * windows, and it destroys itself after opening the first two.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingWnd : GeneralWnd<SettingWnd>
{
	public Text m_Title;
	public Text m_AnnounceText;
	public Text m_LanguageText;
	public Text m_TutorialText;
	public UIGrid m_Grid;
	public SettingObj m_PreSettingObj;

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_Title.GetString(98);
		m_AnnounceText.GetString(102);
		m_LanguageText.GetString(103);
		m_TutorialText.GetString(248);
	}

	protected override void Ini()
	{
		base.Ini();

		SettingObj obj = CreateObj<SettingObj>(m_Grid.transform, m_PreSettingObj);
		// After switching BGM, this callback also calls PlayBGM with the main track.
		obj.SetData(99, AudioManager.IsOpenBGM, (open) =>
		{
			GeneralWnd<AudioManager>.g_Self.OpenBGM(open);
			AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
		});
		obj.ObjShow(true);

		obj = CreateObj<SettingObj>(m_Grid.transform, m_PreSettingObj);
		obj.SetData(100, AudioManager.IsOpenSound, GeneralWnd<AudioManager>.g_Self.OpenSound);
		obj.ObjShow(true);

		obj = CreateObj<SettingObj>(m_Grid.transform, m_PreSettingObj);
		// A missing vibrate key defaults to 1, so the row starts on; the callback stores 1 or 0.
		obj.SetData(101, PlayerPrefs.GetInt(BattleWnd.Prefs_Vibrate, 1) == 0 ? false : true, (open) =>
		{
			PlayerPrefs.SetInt(BattleWnd.Prefs_Vibrate, open ? 1 : 0);
		});
		obj.ObjShow(true);

		// Reposition runs once, after all three rows exist, so the grid lays them all out.
		m_Grid.Reposition();
	}

	public void UI_AnnounceBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");

		GeneralWnd<AnnounceWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/AnnounceWnd/AnnounceWnd");
		GeneralWnd<AnnounceWnd>.g_Self.ObjShow(true);

		SettingWnd.DestroyWnd();
	}

	public void UI_LanguageBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");

		GeneralWnd<LanguageWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LanguageWnd/GameLanguageWnd");
		GeneralWnd<LanguageWnd>.g_Self.ObjShow(true);

		SettingWnd.DestroyWnd();
	}

	public void UI_TutorialBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");

		YesNoWnd.Create(TalvoviaTool.GetString(267), () =>
		{
			// After confirmation, the account's tutorial progress and skip flag are cleared, then
			// focus switches to a new TutorialWnd under GameMainObj.
			GData.g_PlayerData.GetAccountData.tutorial = string.Empty;
			GData.g_PlayerData.GetAccountData.skip_tutorial = false;
			MainScreen.ChangeFocusWnd(() =>
			{
				GeneralWnd<TutorialWnd>.Create(GeneralWnd<GameMainObj>.g_Self.transform, "ResGUI/TutorialWnd/TutorialWnd");
				GeneralWnd<TutorialWnd>.g_Self.ObjShow(true);
			}, true);
		}, null);
	}

	public void UI_CloseBtn()
	{
		AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");

		SettingWnd.DestroyWnd();
	}
}
