/*
 * Shows a confirmation dialog with OK and cancel buttons. Create instantiates the window, fills in
 * the message and callbacks, then shows it. On the first show, Ini grows the background by however
 * much the message is taller than two lines of text and moves both buttons down by half that. Each
 * button plays a sound, runs its callback if there is one, then destroys the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 是否提醒... ...
/// </summary>
public class YesNoWnd : GeneralWnd<YesNoWnd>
{
    public Text m_Comment;
    public Image m_Bg;
    public Image m_OkButton;
    public Image m_NoButton;
    public Text m_OkText;
    public Text m_NoText;
    private Action m_OkAction;  // 确认
    private Action m_NoAction; // 取消
    
	/// <summary>
    /// 创建 提醒对话框
    /// </summary>
    /// <param name="pMessage"></param>
    /// <param name="clickOKCallBack"></param>
    /// <param name="clickNoCallBack"></param>
    public static void Create(string pMessage, Action clickOKCallBack = null, Action clickNoCallBack = null)
    {
        YesNoWnd yesNo = GeneralWnd<YesNoWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/YesNoWnd/YesNoWnd");
        // The text is set before ObjShow so the first Ini measures this message.
        yesNo.m_Comment.text = pMessage;
        yesNo.m_OkAction = clickOKCallBack;
        yesNo.m_NoAction = clickNoCallBack;
        yesNo.ObjShow(true);
    }
	
	protected override void Ini()
	{
        base.Ini();
        // With fontSize 30 and preferredHeight 100, delt is 40: the background grows 40 and the
        // buttons drop 20. Shorter messages give a negative delt and shrink the window.
        float delt = m_Comment.preferredHeight - m_Comment.fontSize*2;
        m_Bg.rectTransform.sizeDelta += new Vector2(0, delt);
        m_OkButton.rectTransform.anchoredPosition += new Vector2(0, -delt/2);
        m_NoButton.rectTransform.anchoredPosition += new Vector2(0, -delt/2);
	}
	
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        // 241 and 242 are string-table ids read by TalvoviaTool.GetString.
        TalvoviaTool.GetString(m_OkText, 241);
        TalvoviaTool.GetString(m_NoText, 242);
    }
	
	public void UI_OK()
	{
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The callback runs before DestroyWnd, while the dialog still exists.
        if (m_OkAction != null) m_OkAction();
        DestroyWnd();
	}
	
	public void UI_NO()
	{
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        if (m_NoAction != null) m_NoAction();
        DestroyWnd();
	}
	

    protected override void IniTransform()
    {
        base.IniTransform();
        // Overrides whatever depth IniTransform set with a fixed z of -1500.
        transform.position = new Vector3(0, 0, -1500);
    }
}
