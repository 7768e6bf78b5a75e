/*
 * Login screen that chooses a server connection and then logs in as a guest, through Facebook or
 * through Twitter. Start replays the login type saved in prefs, and the buttons start the same
 * coroutines. Each coroutine opens LoadingWnd, authenticates, stores the login type and sends a
 * login message to the connection's IP and port. It then polls the NetworkResult once per frame. A
 * failed send closes LoadingWnd and shows TipWnd string 7; on success the coroutines do nothing
 * further and leave LoadingWnd open. Guest accounts are saved per server, and a missing one opens
 * CreateRoleWnd.
 */
using UnityEngine;
using System.Collections;
using Jalbevo;
using Fabric.Twitter;
using UnityEngine.UI;
using Facebook.Unity;

public class LoginWnd : GeneralWnd<LoginWnd> {
	public Text m_GuestBtnText;
	public GameObject m_FBLoginBtn;
	public GameObject m_TwitterLoginBtn;

	public _CONNECTION_ m_Conn;

	/// <summary>
	/// PlayerPrefs key names shared by the reads and writes in this class.
	/// </summary>
	public static string Prefs_ServerID{
		get{ return "server_id";}
	}
	
	public static string Prefs_Account{
		get{ return "account";}
	}

	public static string Prefs_LoginType{
		get{ return "loginType";}
	}

	protected void Awake()
	{
		Twitter.Init();
	}

	protected override void Ini ()
	{
		base.Ini ();

		// Precedence: a non-zero m_Conn on GameMainObj, then the saved server_id, then the first
		// table entry if both yield null.
		if (GeneralWnd<GameMainObj>.g_Self.m_Conn > 0) {
			m_Conn = XmlData<uint, _CONNECTION_>.GetData (GeneralWnd<GameMainObj>.g_Self.m_Conn);
		} else if (PlayerPrefs.HasKey (Prefs_ServerID)) {
			m_Conn = XmlData<uint, _CONNECTION_>.GetData ((uint)PlayerPrefs.GetInt (Prefs_ServerID));
		}

		if (m_Conn == null)	
			m_Conn = XmlData<uint,_CONNECTION_>.ElementAt(0);

		// The Twitter button is hidden when GameMainObj is in trial mode.
		m_TwitterLoginBtn.gameObject.SetActive (!GeneralWnd<GameMainObj>.g_Self.m_Trial);
	}

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		BantimeTool.GetString(m_GuestBtnText, 226);
	}

	protected override void Start ()
	{
		base.Start ();
		// With no saved key, GetInt returns 0 and is cast like any value; a type not in the switch
		// starts no automatic login.
		LOGIN_TYPE loginType = (LOGIN_TYPE)PlayerPrefs.GetInt (Prefs_LoginType);
		switch (loginType) {
		case LOGIN_TYPE.GUEST:
                {
                    string account = this.GetGuestAccount();
                    // A guest auto-login happens only when an account was saved for this server;
                    // otherwise the screen waits for a button.
                    if (string.IsNullOrEmpty(account) == false)
                    {
                        base.StartCoroutine(this.Login(this.m_Conn, account));
                    }
                }
			break;
		case LOGIN_TYPE.FACEBOOK:
			StartCoroutine (FBLogin ());
			break;
		case LOGIN_TYPE.TWITTER:
			StartCoroutine (TwitterLogin ());
			break;
		}
    }

	public void UI_FBLogin()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound ("ResDATA/SOUND/OK");
		StartCoroutine (FBLogin ());
	}

	protected string GetGuestAccount()
	{
		// The key is suffixed with the connection id, e.g. id 3 reads "account3", so each server
		// keeps its own guest account.
		return PlayerPrefs.GetString (Prefs_Account + ((XmlData<_CONNECTION_>)m_Conn).id, string.Empty);
	}

	public void UI_GuestLogin()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound ("ResDATA/SOUND/OK");

		PlayerPrefs.SetInt (Prefs_LoginType, (int)LOGIN_TYPE.GUEST);
		string account = GetGuestAccount ();

        // An empty string is also GetGuestAccount's default, so a server with no saved account
        // goes to role creation.
        if (account == string.Empty)
			CreateRole();
		else
			StartCoroutine (Login (m_Conn, account));
	}

	void CreateRole()
	{
		GeneralWnd<CreateRoleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CreateRoleWnd/CreateRoleWnd");
		GeneralWnd<CreateRoleWnd>.g_Self.ObjShow(true);
	}


	public void UI_TwitterLogin()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound ("ResDATA/SOUND/OK");
		this.StartCoroutine (this.TwitterLogin());
	}

	IEnumerator TwitterLogin()
	{
		GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        // An existing session is reused; otherwise the callbacks set flags that are polled once
        // per frame.
        if ( Twitter.Session == null)
		{
			bool done = false;
			bool ok = false;
			Twitter.LogIn(
				s =>
				{
					done = true;
					ok = true;
				},
				e =>
				{
					done = true;
					ok = false;
				});
			while (done == false)
				yield return null;
			
			// A failure callback and a success that leaves no session are both treated as a
			// rejection.
			if (ok == false || Twitter.Session == null)
			{
				GeneralWnd<LoadingWnd>.DestroyWnd();
				BantimeTool.SendNote(RESULT.TWITTER_AUTH_REJECT);
				yield break;
			}
		}

		// The login type is saved only after authentication succeeds, so a rejected attempt keeps
		// the previous automatic choice.
		PlayerPrefs.SetInt (Prefs_LoginType, (int)LOGIN_TYPE.TWITTER);
		C2M_TwitterLogin send = new C2M_TwitterLogin();
		send.token = Twitter.Session.authToken.token;
		send.secret = Twitter.Session.authToken.secret;
		send.version = ALL_DEFINE.PROJECT_VERSION;

        NetworkResult r = NetworkTask.ConnMain.Send(m_Conn.pIP, m_Conn.nPort, send);

        while (r.state == NetworkResult.State.Processing)
            yield return null;

        if (r.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(7), null);
        }
    }

	IEnumerator FBLogin()
	{
		GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

        // processing is true only when initialization is needed, and the Init callback clears it.
        bool processing = false == FB.IsInitialized;
        if (processing)
		{
			FB.Init(()=>{
				processing = false;	
			});
		}

		while (processing)
			yield return null;

		// Failed initialization or a failed Facebook login closes LoadingWnd without a TipWnd,
		// unlike a failed send.
		if (FB.IsInitialized == false)
		{
			GeneralWnd<LoadingWnd>.DestroyWnd();
			yield break;
		}

		processing = FB.IsLoggedIn == false;
		if (processing)
		{
			// The callback clears the flag whatever the outcome, so IsLoggedIn is checked again
			// below to decide.
			FB.LogInWithReadPermissions(new []{"public_profile","email","user_friends"},(ar)=>{
				processing = false;
			});
		}

		while (processing)
			yield return null;

		if (FB.IsLoggedIn == false)
		{
			GeneralWnd<LoadingWnd>.DestroyWnd();
			yield break;
		}
		FB.ActivateApp ();

		PlayerPrefs.SetInt (Prefs_LoginType, (int)LOGIN_TYPE.FACEBOOK);
		C2M_FBLogin send = new C2M_FBLogin();
		send.token = AccessToken.CurrentAccessToken.TokenString;
		send.version = ALL_DEFINE.PROJECT_VERSION;

		NetworkResult r = NetworkTask.ConnMain.Send(m_Conn.pIP, m_Conn.nPort, send);

		while (r.state == NetworkResult.State.Processing)
			yield return null;

		if (r.state == NetworkResult.State.Failed)
		{
			GeneralWnd<LoadingWnd>.DestroyWnd();
			TipWnd.Create(BantimeTool.GetString(7), null);
		}
	}

	IEnumerator Login(_CONNECTION_ conn, string account)
	{
		GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
		GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

		// The account is saved under the per-server key before sending, so the next Start can
		// replay it even if this attempt fails.
		PlayerPrefs.SetString (Prefs_Account + ((XmlData<_CONNECTION_>)conn).id, account);
		PlayerPrefs.SetInt (Prefs_LoginType, (int)LOGIN_TYPE.GUEST);

		C2M_Login send = new C2M_Login ();
		send.account = account;
		send.version = ALL_DEFINE.PROJECT_VERSION;
		NetworkResult r;
		r = NetworkTask.ConnMain.Send(conn.pIP, conn.nPort, send);

		while (r.state == NetworkResult.State.Processing) {
			yield return null;
        }

        if (r.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(BantimeTool.GetString(7), null);
            // The null check allows for the overlay having already closed itself, for example
            // after its 60-second timeout.
            if (GeneralWnd<LoadingWnd>.g_Self != null)
            {
                GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
            }
        }
	}
}
