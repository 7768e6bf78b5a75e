/// <summary>
/// Shows a message box with an OK button: the static Create loads the window under the main canvas,
/// sets the message and an optional callback, then shows it. UI_OK plays a sound, runs the callback
/// if one is set, then destroys the window.
/// </summary>
public class TipWnd : GeneralWnd<TipWnd>
{
    public UnityEngine.UI.Text m_Comment;
    public UnityEngine.UI.Image m_Bg;
    public UnityEngine.UI.Image m_OkButton;
    public UnityEngine.UI.Text m_OkText;

    private System.Action m_OkAction;

    public static void Create(string pMessage, System.Action clickOKCallBack=null)
    {        
        TipWnd tipwnd = TipWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/TipWnd/TipWnd");        
        tipwnd.m_Comment.text = pMessage;
        tipwnd.m_OkAction = clickOKCallBack;        
        tipwnd.ObjShow(true);
    }

    protected override void Ini()
    {
        base.Ini();

        // This is the text height beyond two lines. For example, a preferred height of 100 with
        // font size 30 gives 40, so the background grows by 40 and the button moves down by 20.
        // Shorter text gives a negative value and shrinks both.
        float ExtendHeight = m_Comment.preferredHeight - m_Comment.fontSize *2;

        m_Bg.rectTransform.sizeDelta = m_Bg.rectTransform.sizeDelta + new UnityEngine.Vector2(0, ExtendHeight);
        m_OkButton.rectTransform.anchoredPosition = m_OkButton.rectTransform.anchoredPosition + new UnityEngine.Vector2(0, -ExtendHeight/2);
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();

        BantimeTool.GetString(m_OkText, 2);
    }

    public void UI_OK()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        if (m_OkAction != null)
            m_OkAction();
        TipWnd.DestroyWnd();

    }

    protected override void IniTransform()
    {
        base.IniTransform();        
        transform.position = new UnityEngine.Vector3(0,0,-1500);
    }
}
