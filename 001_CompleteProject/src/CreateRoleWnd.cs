/*
 * Runs character creation on two pages: first choose one of up to three starting characters, then
 * enter a name, pick a country and confirm. Ini picks a default country from the device language,
 * builds the character rows and selects the first. The chosen ids are held in m_CharXid and
 * m_CountryXid. They are copied into the create message that matches the saved login type: guest,
 * Facebook or Twitter. Each create coroutine sends to the address held by the LoginWnd instance,
 * so that window must still exist when the name is confirmed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class CreateRoleWnd : GeneralWnd<CreateRoleWnd>
{
    public GameObject m_CharacterPage;
    public GameObject m_NamePage;
    public GameObject m_ReturnBtn;

    public UIGrid m_Grid;
    public CreateRoleObj m_PreCreateRoleObj;

    public Text m_Title1;
    public Text m_Title2;
    public Text m_Ok1;
    public Text m_Ok2;
    public Text m_Change;
    public Text m_PlayerName;
    public Image m_Flag;
    public InputField m_InputName;
    public Text m_Placeholder;

    protected string m_Account = string.Empty;

    public Transform m_ObjTransform;

    /// <summary>
    /// Character rows keyed by character xid; SelectRole uses them to mark only the chosen one.
    /// </summary>
    private Dictionary<uint, CreateRoleObj> m_CreateRoleObjs = new Dictionary<uint, CreateRoleObj>();
    /// <summary>
    /// The larger preview built on the name page, replaced each time that page opens.
    /// </summary>
    private GameObject m_CharObj;
    private uint m_CharXid;
    /// <summary>
    /// Set from the device language in Ini and overwritten by SelectCountry.
    /// </summary>
    private uint m_CountryXid;

    protected override void Ini()
    {
        base.Ini();
        // Maps the device language to a default country xid. Languages may share one xid: Basque,
        // Catalan and Spanish all give 189. Any language not listed, such as ChineseTraditional or
        // Unknown, falls through to 200.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Afrikaans:      m_CountryXid = 187; break;
            case SystemLanguage.Arabic:         m_CountryXid = 175; break;
            case SystemLanguage.Basque:
            case SystemLanguage.Catalan:
            case SystemLanguage.Spanish:        m_CountryXid = 189; break;
            case SystemLanguage.Belarusian:     m_CountryXid = 21;  break;
            case SystemLanguage.Bulgarian:      m_CountryXid = 32;  break;
            case SystemLanguage.Czech:          m_CountryXid = 54;  break;
            case SystemLanguage.Danish:         m_CountryXid = 55;  break;
            case SystemLanguage.Dutch:          m_CountryXid = 144; break;
            case SystemLanguage.English:        m_CountryXid = 62;  break;
            case SystemLanguage.Estonian:       m_CountryXid = 65;  break;
            case SystemLanguage.Faroese:        m_CountryXid = 67;  break;
            case SystemLanguage.Finnish:        m_CountryXid = 69;  break;
            case SystemLanguage.French:         m_CountryXid = 70;  break;
            case SystemLanguage.German:         m_CountryXid = 74;  break;
            case SystemLanguage.Greek:          m_CountryXid = 77;  break;
            case SystemLanguage.Hebrew:         m_CountryXid = 98;  break;
            case SystemLanguage.Hungarian:      m_CountryXid = 90;  break;
            case SystemLanguage.Icelandic:      m_CountryXid = 91;  break;
            case SystemLanguage.Indonesian:     m_CountryXid = 93;  break;
            case SystemLanguage.Italian:        m_CountryXid = 99;  break;
            case SystemLanguage.Japanese:       m_CountryXid = 101; break;
            case SystemLanguage.Korean:         m_CountryXid = 188; break;
            case SystemLanguage.Latvian:        m_CountryXid = 111; break;
            case SystemLanguage.Lithuanian:     m_CountryXid = 117; break;
            case SystemLanguage.Norwegian:      m_CountryXid = 154; break;
            case SystemLanguage.Polish:         m_CountryXid = 164; break;
            case SystemLanguage.Portuguese:     m_CountryXid = 165; break;
            case SystemLanguage.Romanian:       m_CountryXid = 168; break;
            case SystemLanguage.Russian:        m_CountryXid = 169; break;
            case SystemLanguage.SerboCroatian:  m_CountryXid = 178; break;
            case SystemLanguage.Slovak:         m_CountryXid = 182; break;
            case SystemLanguage.Slovenian:      m_CountryXid = 183; break;
            case SystemLanguage.Swedish:        m_CountryXid = 196; break;
            case SystemLanguage.Thai:           m_CountryXid = 203; break;
            case SystemLanguage.Turkish:        m_CountryXid = 209; break;
            case SystemLanguage.Ukrainian:      m_CountryXid = 214; break;
            case SystemLanguage.Vietnamese:     m_CountryXid = 223; break;
            case SystemLanguage.ChineseSimplified:
                                                m_CountryXid = 43;  break;
            default:
                m_CountryXid = 200;
                break;
        }

        SetPage(CreateRolePage.Character);

        // Create character objects
        for (int i = 0; i < 3; i++)
        {
            // A slot with no data is skipped, so fewer than three rows can appear; a repeated xid
            // would make Dictionary.Add throw.
            _VALUE_ d = XmlData<uint, _VALUE_>.GetData(ALL_DEFINE.CREATE_ROLE_CHARACTER[i]);
            if (d == null)
                continue;
            // The entry's value is the character xid that keys the row and is later sent on
            // creation.
            uint xid = (uint)d.value;
            var obj = CreateObj<CreateRoleObj>(m_Grid.transform, m_PreCreateRoleObj);
            obj.SetData(xid);
            obj.ObjShow(true);
            m_CreateRoleObjs.Add(xid, obj);
        }

        // Select first character
        var data = XmlData<uint, _VALUE_>.GetData(ALL_DEFINE.CREATE_ROLE_CHARACTER[0]);
        // If the first slot has no data, nothing is selected and m_CharXid stays 0.
        if (data != null)
        {
            SelectRole((uint)data.value);
        }
        m_Grid.Reposition();
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        TalvoviaTool.GetString(m_Title1, 1);
        TalvoviaTool.GetString(m_Title2, 4);
        TalvoviaTool.GetString(m_Ok1, 2);
        TalvoviaTool.GetString(m_Ok2, 2);
        TalvoviaTool.GetString(m_Change, 5);
        TalvoviaTool.GetString(m_PlayerName, 9);
        TalvoviaTool.GetString(m_Placeholder, 44);
    }

    public void SetAccount(string account)
    {
        m_Account = account;
    }

    public void SelectRole(uint xid)
    {
        // Each row gets Select(true) only when its key equals xid. An xid with no row deselects
        // every row but is still stored.
        foreach (var tr in m_CreateRoleObjs)
            tr.Value.Select(tr.Key == xid);
        m_CharXid = xid;
    }

    public void SelectCountry(uint xid)
    {
        m_CountryXid = xid;
        // The flag is updated at once so the name page shows the new choice.
        TalvoviaTool.GetCountry(m_Flag, xid);
    }

    public void UI_DecideCharBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        SetPage(CreateRolePage.Name);
    }

    public void UI_DecideNameBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        YesNoWnd.Create(
            string.Format(TalvoviaTool.GetString(37), m_InputName.text),
            () =>
            {
                // The login type saved under LoginWnd.Prefs_LoginType decides which message is
                // sent. Any other value shows the WRONG_1_0001 note and sends nothing.
                switch ((LOGIN_TYPE)PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType))
                {
                    case LOGIN_TYPE.GUEST:
                        StartCoroutine(CreateRole(m_InputName.text));
                        break;
                    case LOGIN_TYPE.FACEBOOK:
                        StartCoroutine(CreateFBRole(m_InputName.text));
                        break;
                    case LOGIN_TYPE.TWITTER:
                        StartCoroutine(CreateTwitterRole(m_InputName.text));
                        break;
                    default: TalvoviaTool.SendNote(RESULT.WRONG_1_0001); break;
                }
            },
            null
        );
    }

    public void UI_CountryBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        GeneralWnd<CountryWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CreateRoleWnd/CountryWnd");
        GeneralWnd<CountryWnd>.g_Self.ObjShow(true);
    }

    public void UI_Return()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
        // Return first steps back from the name page to the character page. Only from the
        // character page does it close this window and reopen login.
        if (m_NamePage.activeSelf)
        {
            SetPage(CreateRolePage.Character);
            return;
        }

        DestroyWnd();
        GeneralWnd<LoginWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoginWnd/LoginWnd");
    }

    enum CreateRolePage
    {
        Character,
        Name
    }

    private void SetPage(CreateRolePage page)
    {
        switch (page)
        {
            case CreateRolePage.Character:
                m_CharacterPage.SetActive(true);
                m_NamePage.SetActive(false);
                m_Title1.gameObject.SetActive(true);
                m_Title2.gameObject.SetActive(false);
                break;
            case CreateRolePage.Name:
                m_CharacterPage.SetActive(false);
                m_NamePage.SetActive(true);
                m_Title1.gameObject.SetActive(false);
                m_Title2.gameObject.SetActive(true);
                // The flag is set here as well because the country may still be the default from
                // Ini, with SelectCountry never called.
                TalvoviaTool.GetCountry(m_Flag, m_CountryXid);

                // The old preview is destroyed before a new one is made, so going back, picking
                // another character and returning shows only the latest choice.
                Destroy(m_CharObj);
                var obj = CreateObj<CreateRoleObj>(m_ObjTransform, m_PreCreateRoleObj);
                obj.SetData(m_CharXid);
                obj.ObjShow(true);
                m_CharObj = obj.gameObject;
                break;
        }
    }

    /// <summary>
    /// Guest creation sends the stored account along with the typed name, version, character and
    /// country ids. A failed local check shows a note and stops before the loading window appears.
    /// </summary>
    protected IEnumerator CreateRole(string name)
    {
        C2M_CreateRole send = new C2M_CreateRole();
        send.account = m_Account;
        send.name = m_InputName.text;
        send.version = ALL_DEFINE.PROJECT_VERSION;
        send.charXid = m_CharXid;
        send.countryXid = m_CountryXid;

        RESULT r = CheckActionTask.Check(send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
            yield break;
        }

        // The loading window is parented to this window, not to the main canvas as in the friend
        // windows.
        GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        // The address and port come from LoginWnd.g_Self.m_Conn, so a LoginWnd instance must still
        // exist at this point.
        var result = NetworkTask.ConnMain.Send(GeneralWnd<LoginWnd>.g_Self.m_Conn.pIP, GeneralWnd<LoginWnd>.g_Self.m_Conn.nPort, send);
        // Waits one frame per pass until the send leaves the Processing state. Only a failure is
        // handled here.
        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        // On failure the tip is shown first, then the loading window is removed if it is still
        // present.
        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(TalvoviaTool.GetString(7), null);
            if (GeneralWnd<LoadingWnd>.g_Self != null)
            {
                GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
            }
        }
    }

    protected IEnumerator CreateFBRole(string name)
    {
        C2M_FBCreateRole send = new C2M_FBCreateRole();
        // Requires a current Facebook access token; its token string goes in place of the account
        // field sent by guest creation.
        send.token = global::Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
        send.name = m_InputName.text;
        send.version = ALL_DEFINE.PROJECT_VERSION;
        send.charXid = m_CharXid;
        send.countryXid = m_CountryXid;

        RESULT r = CheckActionTask.Check(send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
            yield break;
        }

        GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnMain.Send(GeneralWnd<LoginWnd>.g_Self.m_Conn.pIP, GeneralWnd<LoginWnd>.g_Self.m_Conn.nPort, send);
        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(TalvoviaTool.GetString(7), null);
            if (GeneralWnd<LoadingWnd>.g_Self != null)
            {
                GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
            }
        }
    }

    protected IEnumerator CreateTwitterRole(string name)
    {
        C2M_TwitterCreateRole send = new C2M_TwitterCreateRole();
        // Both the token and the secret of the current Twitter session are sent, so a session must
        // be active when this runs.
        send.token = Fabric.Twitter.Twitter.Session.authToken.token;
        send.secret = Fabric.Twitter.Twitter.Session.authToken.secret;
        send.name = m_InputName.text;
        send.version = ALL_DEFINE.PROJECT_VERSION;
        send.charXid = m_CharXid;
        send.countryXid = m_CountryXid;

        RESULT r = CheckActionTask.Check(send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
            yield break;
        }

        GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        var result = NetworkTask.ConnMain.Send(GeneralWnd<LoginWnd>.g_Self.m_Conn.pIP, GeneralWnd<LoginWnd>.g_Self.m_Conn.nPort, send);
        while (result.state == NetworkResult.State.Processing)
        {
            yield return null;
        }

        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(TalvoviaTool.GetString(7), null);
            if (GeneralWnd<LoadingWnd>.g_Self != null)
            {
                GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
            }
        }
    }
}
