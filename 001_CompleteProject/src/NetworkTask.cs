/*
 * Handles the client side of a socket protocol: each On… override takes a decoded server reply,
 * writes it into the shared player cache GData.g_PlayerData, refreshes any window that is
 * currently open (GeneralWnd<T>.g_Self not null) and shows tips through TipWnd or
 * TalvoviaTool.SendNote. Two components of this class live on the GameMainObj object, ConnMain and
 * ConnBypass, and each owns one Communication that connects on a background thread and is polled
 * from a coroutine. Callers get a NetworkResult at once and wait each frame while its state is
 * Processing. Login runs across both: M2C_Login on the main link sends C2B_Login to the address it
 * carries over ConnBypass, and the B2C_Login reply loads the cache and then drops the main link.
 */
using Jalbevo;
using Fabric.Twitter;
using Facebook.Unity;
using System;
using System.Collections;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity component (created with AddComponent) that overrides the ProtocolHandler receive hooks;
/// each hook is a coroutine, so a handler can wait frames for transitions, scene loads or SDK
/// callbacks before it finishes.
/// </summary>
public class NetworkTask : ProtocolHandler
{
	/// <summary>
	/// Battle-flow values that B2C_UpdateParty.stage and B2C_CreateBattle.stage carry in place of a
	/// stage id. 0 is never a stage id (the tables drop key 0); the others sit at the top of uint,
	/// above any table id, with BOSS_DEATH to DEFEAT adjacent for the range test below.
	/// </summary>
	private enum _STAGE_ : uint
	{
		RESULT = 0,
		BOSS_DEATH = uint.MaxValue - 2,
		DEFEAT = uint.MaxValue - 1,
		REPORT = uint.MaxValue,
	}

	/// <summary>
	/// One socket link bound to a handler component; it remembers the last endpoint that connected
	/// so a later send can reopen the same link on its own.
	/// </summary>
	protected class Communication : CommunicationBase
	{
		/// <summary>
		/// Set only after a connect succeeds, together with m_IP; Send(protocol) reuses both when
		/// it has to reconnect.
		/// </summary>
		public int m_Port;
		/// <summary>
		/// Starts empty, so a reconnect before any successful endpoint send goes to an empty
		/// address.
		/// </summary>
		public string m_IP = string.Empty;
        /// <summary>
        /// Serializer for outgoing messages; the worker thread in the Send coroutine uses it as
        /// well as the main thread.
        /// </summary>
        private BinaryPacker m_Packer = new BinaryPacker();

        /// <summary>
        /// Static, so every Communication's ReceiveCo is handed the same 0x10000-byte (65536)
        /// buffer.
        /// </summary>
        public static byte[] g_Buffer = new byte[0x10000];

        /// <summary>
        /// Sends at once on an open link and reports Success synchronously; if the link is down or
        /// the send fails, it reopens the stored endpoint in a coroutine. Because StartCoroutine
        /// runs up to the first yield before returning, the result already reads Processing when
        /// the caller gets it.
        /// </summary>
        public override NetworkResult Send(ProtocolData protocol)
		{
			NetworkResult result = new NetworkResult();
			// Short-circuits, so a closed link never attempts the packed send and goes straight to
			// reconnecting.
			bool res = base.Connected &&
			    Send(protocol, m_Packer);

			// Only the ConnBypass link passes reconnect = true, which makes the coroutine send
			// C2B_Reconnect ahead of the protocol and turns a failed reconnect into a scene
			// reload.
			if (res)
				result.state = NetworkResult.State.Success;
			else
				m_Handler.StartCoroutine(Send(m_IP,m_Port, protocol, m_Handler, result, m_Handler == ConnBypass));
			
			// Returned before any reconnect ends; the caller must poll state until it leaves
			// Processing.
			return result;
		}

        /// <summary>
        /// Opens ip:port and sends on a worker thread while this coroutine waits one frame at a
        /// time, then binds the link and starts receiving on success. Steps run in order: connect,
        /// optional C2B_Reconnect, the protocol, each gated on the one before, and the first
        /// failure sets Failed. Without reconnect, a failure only sets Failed and the caller
        /// reports it.
        /// </summary>
        internal IEnumerator Send(string ip, int port, ProtocolData protocol, ProtocolHandler handler, NetworkResult result, bool reconnect)
        {
            // Drops any existing socket first, so Connect always starts from a closed link.
            if (base.Connected)
                base.Disconnect();

            // Set before the thread starts so a caller that checks right after StartCoroutine
            // already sees Processing.
            result.state = NetworkResult.State.Processing;
            // Connect and Send block, so they run off the main thread to keep frames rendering;
            // the closure writes result.state from that thread.
            Thread thread = new Thread(new ThreadStart(delegate ()
            {
                bool res = Connect(ip, port);

                // Reconnect message carries the account aid from the current player cache, so
                // GData.g_PlayerData must already hold account data on this path.
                if (res && reconnect)
                    res = Send(new C2B_Reconnect() { aid = GData.g_PlayerData.m_AccountData.aid }, m_Packer);

                if (res)
                    res = Send(protocol, m_Packer);

                // The thread's last write; the coroutine reads it only after the thread has ended.
                if (res)
                    result.state = NetworkResult.State.Success;
                else
                    result.state = NetworkResult.State.Failed;
            }));
            // A background thread does not keep the process alive if the app quits mid-connect.
            thread.IsBackground = true;
            thread.Start();

            // Yields one frame per check, so a slow connect costs frames, not a frozen UI.
            while (thread.IsAlive)
                yield return null;

            if (result.state == NetworkResult.State.Success)
            {
                // The endpoint is stored only on success, so a failed attempt never overwrites the
                // last working address.
                m_IP = ip;
                m_Port = port;
                // Hands the connected client and handler to the base before the receive loop
                // starts, then runs that loop on the handler's coroutines with the shared buffer.
                Init(m_client, handler);
                handler.StartCoroutine(ReceiveCo(g_Buffer));
            }
            else if(reconnect)
            {
                // A failed reconnect is treated as fatal: the loading screen goes and closing the
                // tip (string 10015) loads the "dcm" scene.
                GeneralWnd<Loading>.DestroyWnd();
                TipWnd.Create(TalvoviaTool.GetString(10015), delegate ()
                {
                    SceneManager.LoadScene("dcm");
                });
            }
        }
        /// <summary>
        /// Plain synchronous send with no reconnect path; returns false when it fails, so a closing
        /// message never reopens a link.
        /// </summary>
        internal bool SendImmediately(ProtocolData protocol)
        {
            return Send(protocol, m_Packer);
        }

		/// <summary>
		/// Forwards to the handler's OnDisconnect coroutine, only while the handler exists and is
		/// active and enabled, since StartCoroutine cannot run on an inactive object.
		/// </summary>
		protected override void OnDisconnect()
		{
			if (m_Handler != null &&
			    m_Handler.isActiveAndEnabled)
				m_Handler.StartCoroutine(m_Handler.OnDisconnect(this));
		}
	}
	
	/// <summary>
	/// Created lazily by ConnMain, on the same GameObject as ConnBypass but as its own component
	/// with its own m_Comm.
	/// </summary>
	protected static NetworkTask g_ConnMain = null;
	/// <summary>
	/// First access adds the component to the GameMainObj object, so
	/// GeneralWnd&lt;GameMainObj&gt;.g_Self must exist by then.
	/// </summary>
	public static NetworkTask ConnMain
    {
        get
        {
            if (g_ConnMain == null)
                g_ConnMain = GeneralWnd<GameMainObj>.g_Self.gameObject.AddComponent<NetworkTask>();
            
			return g_ConnMain;
		}
	}
	
	protected static NetworkTask g_ConnBypass = null;
	/// <summary>
	/// Second handler instance; Communication.Send compares its handler with this property to
	/// choose the C2B_Reconnect path.
	/// </summary>
	public static NetworkTask ConnBypass
	{
		get {
			if (g_ConnBypass == null)
				g_ConnBypass = GeneralWnd<GameMainObj>.g_Self.gameObject.AddComponent<NetworkTask>();
			
			return g_ConnBypass;
		}
	}
	
	/// <summary>
	/// Null until the first Send(ip, port, protocol); Send(protocol) and Disconnect use it without
	/// a check, so an endpoint send has to come first.
	/// </summary>
	protected Communication m_Comm;

    /// <summary>
    /// Sends on the current link, or reopens the last endpoint that connected when the link is
    /// down.
    /// </summary>
    public virtual NetworkResult Send(ProtocolData protocol)
	{
		return m_Comm.Send(protocol);
	}
	
	/// <summary>
	/// Creates the Communication on first use and reuses it afterwards; the connect coroutine runs
	/// on this component with this as handler and never sends C2B_Reconnect.
	/// </summary>
	public virtual NetworkResult Send(string ip, int port, ProtocolData protocol)
	{
		NetworkResult result = new NetworkResult();
		
		if (m_Comm == null)
			m_Comm = new Communication();
		
		StartCoroutine(m_Comm.Send(ip, port, protocol, this, result, false));
		
		return result;
    }

	/// <summary>
	/// Default reaction to a dropped link only logs the address.
	/// </summary>
	public override IEnumerator OnDisconnect(CommunicationBase comm)
	{
		Debug.Log("OnDisconnect to " + comm.Address);
		yield break;
	}
	
	/// <summary>
	/// Unity calls this when the component is disabled or destroyed; it disconnects only once a
	/// Communication has been made.
	/// </summary>
	protected void OnDisable()
	{
		if (m_Comm != null)
			Disconnect();
	}
	
	/// <summary>
	/// Sends C2M_Disconnect before closing the socket; after closing there would be no link to send
	/// it on.
	/// </summary>
	public void Disconnect()
	{
		if (m_Comm.Connected)
			m_Comm.SendImmediately(new C2M_Disconnect());

        m_Comm.Disconnect();
	}

	/// <summary>
	/// Server-requested disconnect: runs the OnDisconnect coroutine, then closes this component's
	/// own link.
	/// </summary>
	protected override IEnumerator OnB2C_Disconnect(CommunicationBase e, B2C_Disconnect protocol)
	{
		StartCoroutine(OnDisconnect(e));

		m_Comm.Disconnect();
		
		yield break;
	}

	/// <summary>
	/// Login reply on the main link. The loading window is shown when an OK reply arrives with none
	/// open and removed when an error arrives with one open; the result code then picks role
	/// creation, a tip, a note, or the hand-off to the second server.
	/// </summary>
	protected override IEnumerator OnM2C_Login(CommunicationBase e, M2C_Login protocol)
	{
		if (protocol.result == (uint)RESULT.OK &&
		    GeneralWnd<LoadingWnd>.g_Self == null)
		{	// Begin
			// Parented to this component's transform (the GameMainObj object), not to the canvas
			// used by the other windows.
			GeneralWnd<LoadingWnd>.Create(transform, "ResGUI/LoadingWnd/LoadingWnd");
			GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
		}
		else if (protocol.result != (uint)RESULT.OK &&
		         GeneralWnd<LoadingWnd>.g_Self != null)
		{	// End
			GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
		}


        // The three account errors all open CreateRoleWnd; only ERROR_NOT_EXIST_ACCOUNT also
        // passes the account back to it.
        if (protocol.result == (uint)RESULT.ERROR_NOT_ENOUGH_NAME)
        {
			GeneralWnd<CreateRoleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CreateRoleWnd/CreateRoleWnd");
			GeneralWnd<CreateRoleWnd>.g_Self.ObjShow(true);
		}
		else if (protocol.result == (uint)RESULT.ERROR_INCORRECT_PASSWD)
		{
			GeneralWnd<CreateRoleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CreateRoleWnd/CreateRoleWnd");
			GeneralWnd<CreateRoleWnd>.g_Self.ObjShow(true);
		}
		else if (protocol.result == (uint)RESULT.ERROR_NOT_EXIST_ACCOUNT)
		{
			GeneralWnd<CreateRoleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CreateRoleWnd/CreateRoleWnd");
			GeneralWnd<CreateRoleWnd>.g_Self.SetAccount(protocol.account);
			GeneralWnd<CreateRoleWnd>.g_Self.ObjShow(true);
		}
		else if (protocol.result == (uint)RESULT.ERROR_SERVER_IS_FULL)
		{
            // Tip text is looked up by the result code itself; closing it opens the URL held in
            // string 188.
            TipWnd.Create(TalvoviaTool.GetString(protocol.result), delegate () {
                Application.OpenURL(TalvoviaTool.GetString(188));
            });
		}
		else if (protocol.result != (uint)RESULT.OK)
		{
			// Any other error is reported and the handler ends without connecting further.
			TalvoviaTool.SendNote((RESULT)protocol.result);
			yield break;
		}
		else
		{
            // Needs LoginWnd open; its connection id is saved as the last server, and a non-empty
            // account is stored under Prefs_Account with that id appended, for example id 3 gives
            // Prefs_Account + "3".
            uint old_server_id = GeneralWnd<LoginWnd>.g_Self.m_Conn.id;
            PlayerPrefs.SetInt(LoginWnd.Prefs_ServerID, (int)old_server_id);
            if (protocol.account != string.Empty)
                PlayerPrefs.SetString(LoginWnd.Prefs_Account + old_server_id, protocol.account);

            // CreateRoleWnd being open here means a role was just created, so the start sound
            // plays only on that path.
            if (GeneralWnd<CreateRoleWnd>.g_Self != null)
			{
				GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/start");
			}
			
			C2B_Login send = new C2B_Login();
			
			send.aid = protocol.aid;
			
			// Sends C2B_Login for the reply's aid to the ip and port the reply names, over
			// ConnBypass, and waits each frame while Processing. On success nothing more happens
			// here; the server's B2C_Login answer is handled by OnB2C_Login.
			NetworkResult result = ConnBypass.Send(protocol.ip, protocol.port, send);
		    while (result.state == NetworkResult.State.Processing)
				yield return null;

			if (result.state == NetworkResult.State.Failed)
			{
				TipWnd.Create(TalvoviaTool.GetString(7), null);
				if (GeneralWnd<LoadingWnd>.g_Self != null)
				    GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
			}

			yield break;
		}
	}
	
	/// <summary>
	/// Login reply from the second server. It asks the main link to disconnect, rebuilds the player
	/// cache from the reply, shows the main or tutorial screen, then waits for the disconnect
	/// message to finish before closing the main link.
	/// </summary>
	protected override IEnumerator OnB2C_Login(CommunicationBase e, B2C_Login protocol)
	{
		if (GeneralWnd<LoadingWnd>.g_Self != null)
			GeneralWnd<LoadingWnd>.g_Self.DestroySelf();

		// Stays null when the main link is already closed, which makes the final wait loop end at
		// once.
		NetworkResult networkResult = null;
		C2M_Disconnect send = new C2M_Disconnect();
		if (ConnMain.m_Comm.Connected)
		{
            networkResult = ConnMain.m_Comm.Send(send);
        }

		// A new cache replaces the old one, so nothing from an earlier account survives; every
		// field is then refilled from this reply.
		GData.g_PlayerData = new ClientPlayerDataCache();

		GData.g_PlayerData.m_LeadCountry = protocol.lead_country;
		GData.g_PlayerData.SetTime(protocol.server_time);

		// Account data goes in first, then the seven data blocks in order.
		GData.g_PlayerData.UpdateData(protocol.account);
		GData.g_PlayerData.LoadData(protocol.data1);
		GData.g_PlayerData.LoadData(protocol.data2);
		GData.g_PlayerData.LoadData(protocol.data3);
		GData.g_PlayerData.LoadData(protocol.data4);
		GData.g_PlayerData.LoadData(protocol.data5);
		GData.g_PlayerData.LoadData(protocol.data6);
        GData.g_PlayerData.LoadData(protocol.data7);

        // Taken after the data blocks are loaded, since ClassData comes from them.
        MainWnd.LastClass = GData.g_PlayerData.ClassData.index;

        // Each foreach step consumes one item of the transition enumerator and yields one frame,
        // so the closing animation plays out before CloseWnd.
        GeneralWnd<MainScreen>.g_Self.ObjShow(true);
        foreach (object step in MainScreen.ClosingCo())
            yield return null;
        MainScreen.CloseWnd();

        // The tutorial counts as finished once its index reaches the number of rows in the
        // tutorial table; below that, TutorialWnd opens under GameMainObj instead of MainWnd.
        if (TutorialWnd.GetTutorialIndex() >= Jalbevo.XmlData<string, _TUTORIAL_>.Count)
        {
            GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
            GeneralWnd<MainWnd>.g_Self.ObjShow(true);

            GeneralWnd<AudioManager>.g_Self.PlayBGM("ResDATA/BGM/main");

            foreach (object step in MainScreen.OpeningCo(true))
                yield return null;
        }
        else
        {
            GeneralWnd<TutorialWnd>.Create(GeneralWnd<GameMainObj>.g_Self.transform, "ResGUI/TutorialWnd/TutorialWnd");
            GeneralWnd<TutorialWnd>.g_Self.ObjShow(true);
        }

        // Waits while the C2M_Disconnect send is still Processing and the link is up; a dropped
        // link or a finished send ends the wait.
        while (ConnMain.m_Comm.Connected &&
               networkResult != null &&
               networkResult.state == NetworkResult.State.Processing)
        {
            yield return null;
		}
		
		ConnMain.Disconnect();
	}

	/// <summary>
	/// Facebook bind reply. The loading window is removed in every case; on error the SDK session
	/// is logged out when the account still has no Facebook uid.
	/// </summary>
	protected override IEnumerator OnM2C_FBBind(CommunicationBase e, M2C_FBBind protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result != (uint)RESULT.OK)
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);

			if (GData.g_PlayerData.GetAccountData.fb_uid == string.Empty &&
			    FB.IsLoggedIn)
				FB.LogOut();
		}
		else
		{
			// Success stores the uid, merges the characters the server grants, and records login
			// type 2 (the Twitter bind uses 3).
			GData.g_PlayerData.GetAccountData.fb_uid = protocol.fb_uid;
			GData.g_PlayerData.UpdateData(protocol.charDatas);

			PlayerPrefs.SetInt(LoginWnd.Prefs_LoginType, 2);
			if (GeneralWnd<MainWnd>.g_Self != null)
			{
				// Both bind buttons are hidden, since binding either account ends the offer of
				// both.
				GeneralWnd<MainWnd>.g_Self.m_FBBindBtn.gameObject.SetActive(false);
				GeneralWnd<MainWnd>.g_Self.m_TwitterBindBtn.gameObject.SetActive(false);
			}

			// Characters are shown only after tip 228 closes, and only when the reply holds at
			// least one.
			TipWnd.Create(TalvoviaTool.GetString(228), delegate() {
				if (protocol.charDatas.Length > 0)
				{
					GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
					GeneralWnd<GetCharWnd>.g_Self.SetData(protocol.charDatas, null);
					GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
				}
			});
		}

		yield break;
	}
	
	/// <summary>
	/// Twitter bind reply; unlike the Facebook path, an error logs out of Twitter whenever the
	/// account has no Twitter uid, without checking a login state, and a success grants no
	/// characters.
	/// </summary>
	protected override IEnumerator OnM2C_TwitterBind(CommunicationBase e, M2C_TwitterBind protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();

		if (protocol.result != (uint)RESULT.OK)
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);

			if (GData.g_PlayerData.GetAccountData.twitter_uid == string.Empty)
				Twitter.LogOut();
		}
		else
		{
			GData.g_PlayerData.GetAccountData.twitter_uid = protocol.twitter_uid;

			PlayerPrefs.SetInt(LoginWnd.Prefs_LoginType, 3);
			if (GeneralWnd<MainWnd>.g_Self != null)
			{
				GeneralWnd<MainWnd>.g_Self.m_FBBindBtn.gameObject.SetActive(false);
				GeneralWnd<MainWnd>.g_Self.m_TwitterBindBtn.gameObject.SetActive(false);
			}

			TipWnd.Create(TalvoviaTool.GetString(266), null);
		}

		yield break;
	}
	
	protected override IEnumerator OnB2C_LeadCountry(CommunicationBase e, B2C_LeadCountry protocol)
	{
		// The reply object itself becomes the cached lead-country value.
		GData.g_PlayerData.m_LeadCountry = protocol;
		if (GeneralWnd<MainWnd>.g_Self != null)
			GeneralWnd<MainWnd>.g_Self.SetCountry(protocol);
		
		yield break;
	}
	
	/// <summary>
	/// Party invite: dropped without a reply while a battle or GetCharWnd is open; otherwise a
	/// yes/no window names the inviter and Yes starts PartyJoinCo.
	/// </summary>
	protected override IEnumerator OnB2C_PartyInvite(CommunicationBase e, B2C_PartyInvite protocol)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
			yield break;
		
		if (GeneralWnd<GetCharWnd>.g_Self != null)
			yield break;
		
		YesNoWnd.Create(TalvoviaTool.GetString(17, protocol.manager_name), delegate() {
			StartCoroutine(PartyJoinCo(protocol));
		}, null);
	}
	
	/// <summary>
	/// Joins a party. An empty ip means the party is reachable on the current bypass link;
	/// otherwise a separate link first asks the party's server whether joining is possible, and
	/// OnB2C_PartyJoinable carries on from its answer.
	/// </summary>
	protected IEnumerator PartyJoinCo(B2C_PartyInvite protocol)
	{
		if (protocol.ip == string.Empty)
		{
			C2B_PartyJoin send = new C2B_PartyJoin();
			send.aid = protocol.party_aid;
			// May reopen the bypass link with C2B_Reconnect if it has dropped.
			NetworkResult result = ConnBypass.Send(send);

			if (GeneralWnd<LoadingWnd>.g_Self == null)
			{
				GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
			}
			GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

            while (result.state == NetworkResult.State.Processing)
				yield return null;

            // The loading window is removed whatever the result; only a failure adds tip 7.
            GeneralWnd<LoadingWnd>.DestroyWnd();

            if (result.state == NetworkResult.State.Failed)
				TipWnd.Create(TalvoviaTool.GetString(7), null);
		}
		else
		{
            NetworkResult result = new NetworkResult();
			// A throwaway link for the probe; its handler is this component, so the reply reaches
			// this instance's OnB2C_PartyJoinable.
			Communication conn = new Communication();
			
			C2B_PartyJoinable send = new C2B_PartyJoinable();
			send.aid = protocol.party_aid;

			if (GeneralWnd<LoadingWnd>.g_Self == null)
			{
				GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
                GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
            }

			StartCoroutine(conn.Send(protocol.ip, protocol.port, send, this, result, false));

            while (result.state == NetworkResult.State.Processing)
				yield return null;

            // On success the loading window stays up, since the relogin in OnB2C_PartyJoinable is
            // still to come.
            if (result.state == NetworkResult.State.Failed)
			{
				GeneralWnd<LoadingWnd>.DestroyWnd();
				TipWnd.Create(TalvoviaTool.GetString(7), null);
			}
		}
	}
	
	/// <summary>
	/// Joinability answer from the party's server. On OK the probe link is closed and the main link
	/// is asked to relogin toward that server, carrying the join request for the party.
	/// </summary>
	protected override IEnumerator OnB2C_PartyJoinable(CommunicationBase e, B2C_PartyJoinable protocol)
	{
		RESULT result = (RESULT)protocol.result;
		if (result != RESULT.OK)
		{
			TalvoviaTool.SendNote(result);
			yield break;
		}
		
		// Closes the link the answer arrived on, which is the probe link opened in PartyJoinCo.
		e.Disconnect();

		C2M_Relogin send = new C2M_Relogin();
		send.aid = GData.g_PlayerData.GetAccountData.aid;
		send.version = ALL_DEFINE.PROJECT_VERSION;
		send.ip = protocol.ip;
		send.port = protocol.port;
		send.protocol_id = 6687935u;
		// The join request travels as the ToString form of a C2B_PartyJoin for the party aid,
		// together with the target ip and port.
		send.protocol_param = new C2B_PartyJoin() { aid = protocol.aid }.ToString();
        // ConnMain must already hold a Communication, or this call dereferences null.
        NetworkResult result2 = ConnMain.Send(send);
		
		if (GeneralWnd<LoadingWnd>.g_Self == null)
		{
			GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
		    GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        }

        // Loading stays up on success; a failure shows tip 7 and removes it.
        while (result2.state == NetworkResult.State.Processing)
			yield return null;

        if (result2.state == NetworkResult.State.Failed)
		{
			TipWnd.Create(TalvoviaTool.GetString(7), null);
			GeneralWnd<LoadingWnd>.DestroyWnd();
		}
	}
	
	protected override IEnumerator OnB2C_Error(CommunicationBase e, B2C_Error protocol)
	{
		RESULT result = (RESULT)protocol.result;
		TalvoviaTool.SendNote(result);

		yield break;
	}
	
	/// <summary>
	/// Party state. Stage RESULT with PartyWnd open returns focus to MainWnd; any other stage opens
	/// PartyWnd when missing or updates it when open. RESULT with no PartyWnd open does nothing.
	/// </summary>
	protected override IEnumerator OnB2C_UpdateParty(CommunicationBase e, B2C_UpdateParty protocol)
	{
		if (protocol.stage == (uint)_STAGE_.RESULT &&
		    GeneralWnd<PartyWnd>.g_Self != null)
		{
			MainScreen.ChangeFocusWnd(delegate() {
				// End
				GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
				GeneralWnd<MainWnd>.g_Self.ObjShow(true);
			}, true);
		}
		else if (protocol.stage != (uint)_STAGE_.RESULT &&
		         GeneralWnd<PartyWnd>.g_Self == null)
		{
			MainScreen.ChangeFocusWnd(delegate() {
				// Begin
				GeneralWnd<PartyWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/PartyWnd/PartyWnd");
				GeneralWnd<PartyWnd>.g_Self.SetData(protocol);
				GeneralWnd<PartyWnd>.g_Self.ObjShow(true);
			}, true);
		}
		else if (protocol.stage != (uint)_STAGE_.RESULT &&
		         GeneralWnd<PartyWnd>.g_Self != null)
		{
			GeneralWnd<PartyWnd>.g_Self.SetData(protocol);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Battle preparation: stops music, plays the closing transition, shows the stage loading
	/// screen and opening transition, then waits up to 20 seconds of real time for BattleWnd to
	/// appear. If it never does, the screen, scenes and music are reset and tip 7 is shown.
	/// </summary>
	protected override IEnumerator OnB2C_PrepareStage(CommunicationBase e, B2C_PrepareStage protocol)
	{
		GeneralWnd<AudioManager>.g_Self.StopBGM();

        foreach (object step in MainScreen.ClosingCo())
            yield return null;

        if (GeneralWnd<Loading>.g_Self == null)
			GeneralWnd<Loading>.Create(GeneralWnd<GameMainObj>.g_Self.transform, "ResGUI/LoadingWnd/Loading");
		GeneralWnd<Loading>.g_Self.Stage = protocol.stage;
		GeneralWnd<Loading>.g_Self.ObjShow(true);

        foreach (object step in MainScreen.OpeningCo(false))
            yield return null;

        // Real time is unaffected by Time.timeScale, so a paused game cannot stretch the 20-second
        // limit.
        float now = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - now < 20 &&
		       GeneralWnd<BattleWnd>.g_Self == null)
		{
            yield return null;// waiting for scene is loaded
		}
					
		if (GeneralWnd<BattleWnd>.g_Self == null)
		{
			foreach (object step in MainScreen.ClosingCo())
				yield return null;
			
			GeneralWnd<Loading>.DestroyWnd();

			// Walks from the highest index down, since unloading shifts the indices of later
			// scenes and lowers sceneCount.
			for (int i = SceneManager.sceneCount - 1; i >= 0; --i)
				SceneManager.UnloadScene(SceneManager.GetSceneAt(i));
			
			GeneralWnd<AudioManager>.g_Self.PlayBGM("ResDATA/BGM/main");
			
			TipWnd.Create(TalvoviaTool.GetString(7), null);

			foreach (object step in MainScreen.OpeningCo(true))
				yield return null;

			// Canvas raycasts are turned back on last, after the opening transition, so input
			// returns only once the main screen is restored.
			GameMainObj.CanvasRaycast = true;
		}
	}
	
	/// <summary>
	/// Battle creation or end. The stage value selects a report screen (BOSS_DEATH or DEFEAT),
	/// closing the battle (RESULT), refreshing the report (REPORT) or loading a real stage and
	/// building its BattleWnd.
	/// </summary>
	protected override IEnumerator OnB2C_CreateBattle(CommunicationBase e, B2C_CreateBattle protocol)
	{
        // The tickets left after the entry (an event battle takes the stage's tickets).
        GData.g_PlayerData.GetAccountData.ticket = protocol.ticket;
        // BOSS_DEATH and DEFEAT also continue past this block into the loading branch below; if
        // the table has no entry for those values, no battle is built and the 10-second wait ends
        // at once while BattleWnd still exists.
        if (_STAGE_.BOSS_DEATH <= (_STAGE_)protocol.stage &&
		    (_STAGE_)protocol.stage <= _STAGE_.DEFEAT)
		{	// Create report
			if (GeneralWnd<ReportWnd>.g_Self == null)
				GeneralWnd<ReportWnd>.Create(transform, "ResGUI/ReportWnd/ReportWnd");
			
			GeneralWnd<ReportWnd>.g_Self.SetData();
			foreach (object step in MainScreen.ClosingCo())
				yield return null;
			GeneralWnd<ReportWnd>.g_Self.ObjShow(true);

            foreach (object step in MainScreen.OpeningCo())
                yield return null;
        }

        // RESULT closes the battle and restores the main focus; nothing below applies to it.
        if ((_STAGE_)protocol.stage == _STAGE_.RESULT)
		{	// Destroy battle
			// Destroys the battle object, restores the main focus, then plays the opening
			// transition.
			if (GeneralWnd<BattleWnd>.g_Self != null)
				Destroy(GeneralWnd<BattleWnd>.g_Self.gameObject);
			
			GData.g_PlayerData.RestoreMainFocus();

            foreach (object step in MainScreen.OpeningCo())
                yield return null;
            yield break;
        }
		
        // REPORT needs ReportWnd, which an earlier report stage must have created, and ends there,
        // with no battle to wait for. Any other stage shows the loading screen for that stage.
        if ((_STAGE_)protocol.stage == _STAGE_.REPORT)
		{	// Stage to report
			if (GeneralWnd<BattleWnd>.g_Self != null)
				Destroy(GeneralWnd<BattleWnd>.g_Self.gameObject);
			
			GeneralWnd<BattleWnd>.DestroyWnd();
			
			GeneralWnd<ReportWnd>.g_Self.SetData();
			yield break;
		}
		else
		{
			// Replaces the login or party LoadingWnd with the stage Loading screen.
			GeneralWnd<LoadingWnd>.DestroyWnd();

			if (GeneralWnd<Loading>.g_Self == null)
				GeneralWnd<Loading>.Create(GeneralWnd<GameMainObj>.g_Self.transform, "ResGUI/LoadingWnd/Loading");
			GeneralWnd<Loading>.g_Self.Stage = protocol.stage;
			GeneralWnd<Loading>.g_Self.ObjShow(true);

			// The battle window that the stage scene holds, made here as TutorialWnd.CreateMVPBattle
			// makes it.
			var stage = XmlData<uint, Jalbevo._STAGE_>.GetData(protocol.stage);
			// A battle is built only when the stage is in the table and none exists yet: close the
			// main screen, load the stage scene one step per frame, then create BattleWnd with the
			// reply and the terrain geometry named by the stage.
			if (stage != null && GeneralWnd<BattleWnd>.g_Self == null)
			{
				foreach (object step in MainScreen.ClosingCo())
					yield return null;
				MainScreen.CloseWnd();
				foreach (object step in BattleWnd.SceneLoading(stage))
					yield return null;
				GeneralWnd<BattleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/BattleWnd/BattleWnd");
				GeneralWnd<BattleWnd>.g_Self.SetData(protocol, XmlData<uint, _GEOMETRY_>.GetData(stage.m_Terrain));
				GeneralWnd<BattleWnd>.g_Self.ObjShow(true);
			}
		}
		
        // Normally BattleWnd already exists from the block above and the loop ends at once; a
        // missing stage row makes it wait the full 10 real seconds.
        float now = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - now < 10 &&
		       GeneralWnd<BattleWnd>.g_Self == null)
		{
			yield return null;// waiting for scene is loaded
		}

		// Same recovery as in OnB2C_PrepareStage, except it starts with OpeningCo instead of
		// ClosingCo.
		if (GeneralWnd<BattleWnd>.g_Self == null)
		{	// Can't load scene
			foreach (object step in MainScreen.OpeningCo())
				yield return null;

			GeneralWnd<Loading>.DestroyWnd();

			for (int i = SceneManager.sceneCount - 1; i >= 0; --i)
				SceneManager.UnloadScene(SceneManager.GetSceneAt(i));
			
			GeneralWnd<AudioManager>.g_Self.PlayBGM("ResDATA/BGM/main");

			TipWnd.Create(TalvoviaTool.GetString(7), null);

			foreach (object step in MainScreen.OpeningCo(true))
				yield return null;

			GameMainObj.CanvasRaycast = true;
		}
    }

    /// <summary>
    /// Answer to C2B_Reconnect. ERROR_INCORRECT_CONN shows its tip and reloads the "dcm" scene; OK
    /// resyncs time, country, gifts and resets, refreshes open windows, then updates or ends a
    /// running battle. Any other result is ignored.
    /// </summary>
    protected override IEnumerator OnB2C_Reconnect(CommunicationBase e, B2C_Reconnect protocol)
    {
        if (protocol.result == (uint)RESULT.ERROR_INCORRECT_CONN)
        {
            GeneralWnd<Loading>.DestroyWnd();

            TipWnd.Create(TalvoviaTool.GetString(protocol.result), delegate ()
            {
                SceneManager.LoadScene("dcm");
            });

            yield break;
        }

        if (protocol.result == (uint)RESULT.OK)
        {
            GData.g_PlayerData.SetTime(protocol.server_time);
            GData.g_PlayerData.m_LeadCountry = protocol.lead_country;
            GData.g_PlayerData.UpdateData(protocol.giftData);
            GData.g_PlayerData.UpdateData(protocol.resetdata);
            // A true quest flag means a quest reset, so the done list is cleared.
            if (protocol.quest)
            {
                GData.g_PlayerData.m_QuestDoneDatas.Clear();
            }
            // Gifts and friend invites are removed by xid; an xid not in the cache does nothing
            // beyond the Remove call.
            foreach (long xid in protocol.removed_gifts)
            {
                GData.g_PlayerData.m_GiftDatas.Remove(xid);
            }
            foreach (long xid in protocol.removed_friend_invites)
            {
                GData.g_PlayerData.m_FriendInviteDatas.Remove(xid);
            }


            if (GeneralWnd<GiftWnd>.g_Self != null)
                GeneralWnd<GiftWnd>.g_Self.Refresh();

            if (GeneralWnd<MainWnd>.g_Self != null)
            {
                GeneralWnd<MainWnd>.g_Self.SetCountry(protocol.lead_country);
                GeneralWnd<MainWnd>.g_Self.Refresh();
            }

            if (GeneralWnd<BattleWnd>.g_Self == null)
                yield break;

            // An empty object list means the battle is over, so BattleWnd exits with no finish
            // data instead of being updated.
            if (protocol.objs.Length <= 0)
            {   // Battle is finished
                // Running Exit on the GameMainObj host ties the coroutine to that object rather
                // than to the BattleWnd object.
                GeneralWnd<GameMainObj>.g_Self.StartCoroutine(GeneralWnd<BattleWnd>.g_Self.Exit(null));
                yield break;
            }

            GeneralWnd<BattleWnd>.g_Self.SetData(protocol);
        }
    }

    /// <summary>
    /// Periodic reset: the same reset, quest-clear and removal steps as in the OK branch of
    /// OnB2C_Reconnect, without touching windows.
    /// </summary>
    protected override IEnumerator OnB2C_Reset(CommunicationBase e, B2C_Reset protocol)
    {
        GData.g_PlayerData.UpdateData(protocol.resetdata);
        if (protocol.quest)
        {
            GData.g_PlayerData.m_QuestDoneDatas.Clear();
        }
        foreach (long xid in protocol.removed_gifts)
        {
            GData.g_PlayerData.m_GiftDatas.Remove(xid);
        }
        foreach (long xid in protocol.removed_friend_invites)
        {
            GData.g_PlayerData.m_FriendInviteDatas.Remove(xid);
        }
        yield break;
    }

    /// <summary>
    /// Revive state goes to BattleWnd only while a battle is open; otherwise it is dropped.
    /// </summary>
    protected override IEnumerator OnB2C_ReviveCoin(CommunicationBase e, B2C_ReviveCoin protocol)
    {
        if (GeneralWnd<BattleWnd>.g_Self != null)
            GeneralWnd<BattleWnd>.g_Self.SetData(protocol);

        yield break;
    }

    /// <summary>
    /// Dropped when no battle window is open.
    /// </summary>
    protected override IEnumerator OnB2C_UpdateBattle(CommunicationBase e, B2C_UpdateBattle protocol)
	{
        if (GeneralWnd<BattleWnd>.g_Self != null)
            GeneralWnd<BattleWnd>.g_Self.SetData(protocol);

        yield break;
	}
	
	/// <summary>
	/// Dropped when no battle window is open.
	/// </summary>
	protected override IEnumerator OnB2C_UpdateRealPlayer(CommunicationBase e, B2C_UpdateRealPlayer protocol)
	{
        if (GeneralWnd<BattleWnd>.g_Self != null)
            GeneralWnd<BattleWnd>.g_Self.SetData(protocol);

        yield break;
	}
	
	/// <summary>
	/// Battle finish. The exit coroutine starts before the cache is updated, and StartCoroutine
	/// runs it up to its first yield at once, so anything it reads before that yield sees the old
	/// coin and score values.
	/// </summary>
	protected override IEnumerator OnB2C_FinishBattle(CommunicationBase e, B2C_FinishBattle protocol)
	{
		if (GeneralWnd<BattleWnd>.g_Self != null)
			GeneralWnd<GameMainObj>.g_Self.StartCoroutine(GeneralWnd<BattleWnd>.g_Self.Exit(protocol));
		
		GData.g_PlayerData.UpdateData(protocol.coin);

		GData.g_PlayerData.Score = protocol.score;		
		GData.g_PlayerData.GetAccountData.lastBattleCoin = protocol.lastBattleCoin;
		GData.g_PlayerData.GetAccountData.lastBattleScore = protocol.lastBattleScore;
		GData.g_PlayerData.GetAccountData.last_battle_players = protocol.last_battle_players;
		
		yield break;
	}

    /// <summary>
    /// Copies every lifetime (total_) and quest (quest_) counter from the reply, then runs the
    /// shared finish path; passing the reply to OnB2C_FinishBattle compiles only because this reply
    /// type is a B2C_FinishBattle.
    /// </summary>
    protected override IEnumerator OnB2C_FinishMultipleBattle(CommunicationBase e, B2C_FinishMultipleBattle protocol)
    {
        GData.g_PlayerData.QuestScore = protocol.quest_score;

        GData.g_PlayerData.GetAccountData.total_as_player = protocol.total_as_player;
        GData.g_PlayerData.GetAccountData.total_as_boss = protocol.total_as_boss;
        GData.g_PlayerData.GetAccountData.total_win_battle = protocol.total_win_battle;
        GData.g_PlayerData.GetAccountData.total_finish_battle = protocol.total_finish_battle;
        GData.g_PlayerData.GetAccountData.total_advertise = protocol.total_advertise;

        GData.g_PlayerData.GetAccountData.total_take_fire = protocol.total_take_fire;
        GData.g_PlayerData.GetAccountData.total_take_water = protocol.total_take_water;
        GData.g_PlayerData.GetAccountData.total_take_leaf = protocol.total_take_leaf;

        GData.g_PlayerData.GetAccountData.total_reviving = protocol.total_reviving;
        GData.g_PlayerData.GetAccountData.total_revived = protocol.total_revived;

        GData.g_PlayerData.GetAccountData.total_kill_monster = protocol.total_kill_monster;
        GData.g_PlayerData.GetAccountData.total_kill_boss = protocol.total_kill_boss;

        GData.g_PlayerData.GetAccountData.total_stoning = protocol.total_stoning;
        GData.g_PlayerData.GetAccountData.total_stoned = protocol.total_stoned;

        GData.g_PlayerData.GetAccountData.quest_as_player = protocol.quest_as_player;
        GData.g_PlayerData.GetAccountData.quest_as_boss = protocol.quest_as_boss;
        GData.g_PlayerData.GetAccountData.quest_win_battle = protocol.quest_win_battle;
        GData.g_PlayerData.GetAccountData.quest_finish_battle = protocol.quest_finish_battle;
        GData.g_PlayerData.GetAccountData.quest_advertise = protocol.quest_advertise;
        GData.g_PlayerData.GetAccountData.quest_take_fire = protocol.quest_take_fire;
        GData.g_PlayerData.GetAccountData.quest_take_water = protocol.quest_take_water;
        GData.g_PlayerData.GetAccountData.quest_take_leaf = protocol.quest_take_leaf;
        GData.g_PlayerData.GetAccountData.quest_reviving = protocol.quest_reviving;
        GData.g_PlayerData.GetAccountData.quest_revived = protocol.quest_revived;
        GData.g_PlayerData.GetAccountData.quest_kill_monster = protocol.quest_kill_monster;
        GData.g_PlayerData.GetAccountData.quest_kill_boss = protocol.quest_kill_boss;

        GData.g_PlayerData.GetAccountData.quest_stoning = protocol.quest_stoning;
        GData.g_PlayerData.GetAccountData.quest_stoned = protocol.quest_stoned;

        // Started as its own coroutine; this handler ends right after.
        StartCoroutine(OnB2C_FinishBattle(e, protocol));
        
        yield break;
	}

    /// <summary>
    /// Mini-game finish: a previous record above 0 drops the cached ranking filled by
    /// OnM2C_RankIrairabou, stats are copied, then the shared finish path runs.
    /// </summary>
    protected override IEnumerator OnB2C_FinishIrairabouBattle(CommunicationBase e, B2C_FinishIrairabouBattle protocol)
    {
        // Update rank
        if (protocol.old_record > 0)
            GData.g_PlayerData.m_RankIrairabou = null;

        GData.g_PlayerData.GetAccountData.total_irairabou = protocol.total_irairabou;
        GData.g_PlayerData.GetAccountData.best_irairabou = protocol.best_irairabou;
        GData.g_PlayerData.GetAccountData.total_irairabou_perfect = protocol.total_irairabou_perfect;

        GData.g_PlayerData.GetAccountData.quest_irairabou = protocol.quest_irairabou;
        GData.g_PlayerData.GetAccountData.quest_irairabou_perfect = protocol.quest_irairabou_perfect;

        StartCoroutine(OnB2C_FinishBattle(e, protocol));

        yield break;
    }

    /// <summary>
    /// Same pattern for the coin-collect mode: its cached ranking is cleared when a previous record
    /// exists, and best_coin is stored as best_collect_coin.
    /// </summary>
    protected override IEnumerator OnB2C_FinishCollectCoinBattle(CommunicationBase e, B2C_FinishCollectCoinBattle protocol)
    {
        // Update rank
        if (protocol.old_record > 0)
            GData.g_PlayerData.m_RankCollectCoin = null;

        GData.g_PlayerData.GetAccountData.best_collect_coin = protocol.best_coin;

        StartCoroutine(OnB2C_FinishBattle(e, protocol));

        yield break;
    }

    /// <summary>
    /// Screenshot-share reward. It also updates the pending report data: for example lastBattleCoin
    /// 120 with add_coin 30 becomes 150. Either tip restores Time.timeScale to 1 when it closes.
    /// </summary>
    protected override IEnumerator OnB2C_ShareScreenShot(CommunicationBase e, B2C_ShareScreenShot protocol)
    {
        GData.g_PlayerData.UpdateData(protocol.coin);

        GData.g_PlayerData.GetAccountData.share_screen_shot = protocol.share_screen_shot;
        GData.g_PlayerData.GetAccountData.total_screen_shot = protocol.total_screen_shot;
        GData.g_PlayerData.GetAccountData.quest_screen_shot = protocol.quest_screen_shot;

        if (ReportWnd.Protocol != null)
        {
            ReportWnd.Protocol.coin = protocol.coin;
            ReportWnd.Protocol.lastBattleCoin += protocol.add_coin;
        }

        GeneralWnd<LoadingWnd>.DestroyWnd();
        // A positive add_coin shows the coin tip with the amount; 0 or less shows string 46.
        if (protocol.add_coin > 0)
        {
            TipWnd.Create(TalvoviaTool.GetString(134, protocol.add_coin), delegate ()
            {
                Time.timeScale = 1.0f;
            });
        }
        else
        {
            TipWnd.Create(TalvoviaTool.GetString(46), delegate ()
            {
                Time.timeScale = 1.0f;
            });
        }

        yield break;
    }
	
	/// <summary>
	/// Battle reward claim: on OK the last-battle coin and score are reset to 0, so the reward
	/// cannot be shown twice, and an open ReportWnd redraws its reward.
	/// </summary>
	protected override IEnumerator OnB2C_AddBattleReward(CommunicationBase e, B2C_AddBattleReward protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.rewardData);
			GData.g_PlayerData.GetAccountData.lastBattleCoin = 0;
			GData.g_PlayerData.GetAccountData.lastBattleScore = 0;
			if (GeneralWnd<ReportWnd>.g_Self != null)
				GeneralWnd<ReportWnd>.g_Self.RefreshReward();
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Single gift send. OK and the two refusal codes name the friend, using an empty name when the
	/// friend is not cached; the refusal codes use their own value as the string id.
	/// </summary>
	protected override IEnumerator OnB2C_SendGift(CommunicationBase e, B2C_SendGift protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.friendGiftData);
			GData.g_PlayerData.UpdateData(protocol.friendData);
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.RefreshFriendGift();
			
			DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(protocol.friendData.tar_aid);
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(245), (info == null) ? string.Empty : info.name), null);
		}
		else if (protocol.result == (uint)RESULT.ERROR_CANT_SEND_GIFT_NOT_POSSIBLE_YET ||
		         protocol.result == (uint)RESULT.ERROR_CANT_SEND_GIFT_ALREADY_RECEIVED)
		{
			DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(protocol.friendData.tar_aid);
			
			TipWnd.Create(TalvoviaTool.GetString(protocol.result, (info == null) ? string.Empty : info.name), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// The tip count is the number of friend records returned, one per friend who got a gift.
	/// </summary>
	protected override IEnumerator OnB2C_SendAllGift(CommunicationBase e, B2C_SendAllGift protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.friendGiftData);
			GData.g_PlayerData.UpdateData(protocol.friendDatas);
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.RefreshFriendGift();
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(247), protocol.friendDatas.Length), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Friend list reply. LoadData (not UpdateData) takes the friend data; whatever the result, an
	/// open FriendWnd is flagged for a friend and Facebook-friend reload, handed the Facebook
	/// friend aids and refreshed.
	/// </summary>
	protected override IEnumerator OnB2C_AskFriend(CommunicationBase e, B2C_AskFriend protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.LoadData(protocol.friendData);
			GData.g_PlayerData.UpdateData(protocol.infoData);
			
			if (GeneralWnd<InviteWnd>.g_Self != null)
				GeneralWnd<InviteWnd>.g_Self.CreateFriends(protocol);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
		
		if (GeneralWnd<FriendWnd>.g_Self != null)
        {
			GeneralWnd<FriendWnd>.g_Self.UpdateFriend = true;
			GeneralWnd<FriendWnd>.g_Self.UpdateFBFriend = true;
			GeneralWnd<FriendWnd>.g_Self.SetFBFriendAids(protocol.fbFriendAids);
			GeneralWnd<FriendWnd>.g_Self.Refresh();
		}

		yield break;
	}
	
	/// <summary>
	/// Invite list reply; an open FriendWnd is flagged and refreshed even when the request failed.
	/// </summary>
	protected override IEnumerator OnB2C_AskInvite(CommunicationBase e, B2C_AskInvite protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.LoadData(protocol.inviteData);
			GData.g_PlayerData.UpdateData(protocol.infoData);
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
		
		if (GeneralWnd<FriendWnd>.g_Self != null)
        {
			GeneralWnd<FriendWnd>.g_Self.UpdateInvite = true;
			GeneralWnd<FriendWnd>.g_Self.Refresh();
		}

		yield break;
	}
	
	/// <summary>
	/// Friend suggestions: on OK FriendWnd only gets a flag, while AddFriendWnd rebuilds its
	/// entries at once.
	/// </summary>
	protected override IEnumerator OnB2C_AskAddFriend(CommunicationBase e, B2C_AskAddFriend protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.infoData);
			
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.UpdateAddFriend = true;
			if (GeneralWnd<AddFriendWnd>.g_Self != null)
				GeneralWnd<AddFriendWnd>.g_Self.CreateNewObjs();
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Friend removal: on OK the cache, the friend list objects and an open FriendInfoWnd are all
	/// cleared before tip 194.
	/// </summary>
	protected override IEnumerator OnB2C_RemoveFriend(CommunicationBase e, B2C_RemoveFriend protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.RemoveData(protocol.removeData);
			
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.RemoveFriendObjs(protocol.removeData);
			if (GeneralWnd<FriendInfoWnd>.g_Self != null)
				GeneralWnd<FriendInfoWnd>.DestroyWnd();
			
			TipWnd.Create(TalvoviaTool.GetString(194), null);
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}

	/// <summary>
	/// Pushed invite change. A cancel removes the invite, removing its list object only while the
	/// Invite page is shown; a new invite is cached, and the red dot is updated only when another
	/// page is shown. MainWnd refreshes in both cases.
	/// </summary>
	protected override IEnumerator OnB2C_InviteRedDot(CommunicationBase e, B2C_InviteRedDot protocol)
	{
		if (protocol.cancel)
        {
            GData.g_PlayerData.RemoveData(protocol.friendInviteData);
	        if (GeneralWnd<FriendWnd>.g_Self != null)
            {
                if (GeneralWnd<FriendWnd>.g_Self.NowPage == FriendWnd.FriendWnd_Page.Invite)
                    GeneralWnd<FriendWnd>.g_Self.RemoveInviteObjs(protocol.friendInviteData);
                GeneralWnd<FriendWnd>.g_Self.m_RedDot_Invite.SetActive(MainWnd.RedDot_Invite());
            }
		}
		else
        {
			GData.g_PlayerData.UpdateData(protocol.friendInviteData);
			if (GeneralWnd<FriendWnd>.g_Self != null)
            {
                if(GeneralWnd<FriendWnd>.g_Self.NowPage != FriendWnd.FriendWnd_Page.Invite)
                    GeneralWnd<FriendWnd>.g_Self.m_RedDot_Invite.SetActive(MainWnd.RedDot_Invite());
			}
		}

        if (GeneralWnd<MainWnd>.g_Self != null)
            GeneralWnd<MainWnd>.g_Self.Refresh();

        yield break;
	}

	/// <summary>
	/// Invite-all reply; the tip count is the number of invites the server returned.
	/// </summary>
	protected override IEnumerator OnB2C_AllInvite(CommunicationBase e, B2C_AllInvite protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.inviteDatas);
			
			if (GeneralWnd<FriendWnd>.g_Self != null && GeneralWnd<FriendWnd>.g_Self.NowPage == FriendWnd.FriendWnd_Page.Invite)
				GeneralWnd<FriendWnd>.g_Self.Refresh();
			if (GeneralWnd<AddFriendWnd>.g_Self != null)
				GeneralWnd<AddFriendWnd>.g_Self.Refresh();
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(203), protocol.inviteDatas.Length), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Single invite reply: FriendWnd refreshes only on its Invite page, AddFriendWnd whenever
	/// open.
	/// </summary>
	protected override IEnumerator OnB2C_Invite(CommunicationBase e, B2C_Invite protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.inviteData);
			GData.g_PlayerData.UpdateData(protocol.infoData);
			
			if (GeneralWnd<FriendWnd>.g_Self != null && GeneralWnd<FriendWnd>.g_Self.NowPage == FriendWnd.FriendWnd_Page.Invite)
				GeneralWnd<FriendWnd>.g_Self.Refresh();
			if (GeneralWnd<AddFriendWnd>.g_Self != null)
				GeneralWnd<AddFriendWnd>.g_Self.Refresh();
			
			TipWnd.Create(TalvoviaTool.GetString(196), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
		
	/// <summary>
	/// Accept-all reply: removes the accepted invites, adds the new friends, and reports how many
	/// friends were added.
	/// </summary>
	protected override IEnumerator OnB2C_AcceptAllInvite(CommunicationBase e, B2C_AcceptAllInvite protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.RemoveData(protocol.removeDatas);
			GData.g_PlayerData.UpdateData(protocol.friendDatas);
			
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.Refresh();
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(199), protocol.friendDatas.Length), null);
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Single accept. The invite is removed from the cache, and from an open Invite page, whatever
	/// the result; the friend is added only on OK.
	/// </summary>
	protected override IEnumerator OnB2C_AcceptInvite(CommunicationBase e, B2C_AcceptInvite protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		GData.g_PlayerData.RemoveData(protocol.removeData);
		
		if (GeneralWnd<FriendWnd>.g_Self != null && GeneralWnd<FriendWnd>.g_Self.NowPage == FriendWnd.FriendWnd_Page.Invite)
			GeneralWnd<FriendWnd>.g_Self.RemoveInviteObjs(protocol.removeData);

		if (protocol.result == (uint)RESULT.OK)
        {
			if (GeneralWnd<FriendWnd>.g_Self != null && GeneralWnd<FriendWnd>.g_Self.NowPage == FriendWnd.FriendWnd_Page.Friend)
				GeneralWnd<FriendWnd>.g_Self.Refresh();
			GData.g_PlayerData.UpdateData(protocol.friendData);
			
			DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(protocol.friendData.tar_aid);
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(192), (info == null) ? string.Empty : info.name), null);
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Invite cancel: on OK the invite leaves both the cache and any open FriendWnd list before tip
	/// 197.
	/// </summary>
	protected override IEnumerator OnB2C_CancelInvite(CommunicationBase e, B2C_CancelInvite protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.RemoveData(protocol.removeData);
			
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.RemoveInviteObjs(protocol.removeData);
			
			TipWnd.Create(TalvoviaTool.GetString(197), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Facebook invite reward. The tip shows the change in invite count and points from before to
	/// after the update: for example 2 invites and 100 points becoming 3 and 150 give 1 and 50 with
	/// string 33; with no point gain, string 43 shows only the invite change.
	/// </summary>
	protected override IEnumerator OnB2C_FBInvite(CommunicationBase e, B2C_FBInvite protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			int old_fb_invite = GData.g_PlayerData.GetAccountData.fb_invite_num;
			int old_point = GData.g_PlayerData.GetPoint();

			GData.g_PlayerData.UpdateData(protocol.data);
			
			// An xid above 0 marks a granted character; the current fb_invite_reset value is then
			// saved to prefs under FriendWnd.Prefs_FBInviteChar.
			if (protocol.charData.xid > 0)
            {
				PlayerPrefs.SetString(FriendWnd.Prefs_FBInviteChar, GData.g_PlayerData.GetAccountData.fb_invite_reset.ToString());
				GData.g_PlayerData.UpdateData(protocol.charData);
			}
			
			if (GeneralWnd<FriendWnd>.g_Self != null)
				GeneralWnd<FriendWnd>.g_Self.Refresh();
			if (GeneralWnd<MainWnd>.g_Self != null)
				GeneralWnd<MainWnd>.g_Self.Refresh();
			
			int new_fb_invite = GData.g_PlayerData.GetAccountData.fb_invite_num;
			int new_point = GData.g_PlayerData.GetPoint();

			int add_fb_invite = new_fb_invite - old_fb_invite;
			int add_point = new_point - old_point;

			string msg = (add_point > 0) ? string.Format(TalvoviaTool.GetString(33), add_fb_invite, add_point) : string.Format(TalvoviaTool.GetString(43), add_fb_invite);
			
			TipWnd.Create(msg, delegate ()
            {
				// The character window opens only after the tip closes.
				if (protocol.charData.xid > 0)
                {
					GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
					GeneralWnd<GetCharWnd>.g_Self.SetData(new DB_CHARACTER_DATA[]{protocol.charData});
					GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
				}
			});
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Ad-watch reward: the tip shows the point gain measured before and after the coin update.
	/// </summary>
	protected override IEnumerator OnB2C_Advertise(CommunicationBase e, B2C_Advertise protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			int old_point = GData.g_PlayerData.GetPoint();

			GData.g_PlayerData.GetAccountData.advertise = protocol.advertise;
			GData.g_PlayerData.GetAccountData.total_advertise = protocol.total_advertise;
			GData.g_PlayerData.GetAccountData.quest_advertise = protocol.quest_advertise;
			GData.g_PlayerData.UpdateData(protocol.coinData);
			
			if (GeneralWnd<MainWnd>.g_Self != null)
				GeneralWnd<MainWnd>.g_Self.Refresh();
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(134), GData.g_PlayerData.GetPoint() - old_point), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Quest completion. Each reward part counts as granted only when its aid matches the account
	/// aid. The shown gains leave out the activity bonus: with points 100 before, 180 after and
	/// activeAddCoin 30, the tip shows 50. The bonus amounts go to RefreshSchedule instead.
	/// </summary>
	protected override IEnumerator OnB2C_QuestDone(CommunicationBase e, B2C_QuestDone protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();

		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.questDoneData);
			GData.g_PlayerData.GetAccountData.quest_active = protocol.quest_active;
			
			bool updateCoin = (protocol.coinData.aid == GData.g_PlayerData.GetAccountData.aid);
			bool updateChar = (protocol.charData.aid == GData.g_PlayerData.GetAccountData.aid);
			bool updateTicket = (protocol.ticketData.aid == GData.g_PlayerData.GetAccountData.aid);
			
			int old_point = GData.g_PlayerData.GetPoint();
			int old_ticket = GData.g_PlayerData.GetAccountData.ticket;
			
			if (updateCoin)
				GData.g_PlayerData.UpdateData(protocol.coinData);
			if (updateChar)
				GData.g_PlayerData.UpdateData(protocol.charData);
			if (updateTicket)
				GData.g_PlayerData.UpdateData(protocol.ticketData);
			
			if (GeneralWnd<MainWnd>.g_Self != null)
				GeneralWnd<MainWnd>.g_Self.Refresh();
			
			if (GeneralWnd<AchieveWnd>.g_Self != null)
				GeneralWnd<AchieveWnd>.g_Self.RefreshQuestObj();
			
			int delta_point = GData.g_PlayerData.GetPoint() - protocol.activeAddCoin - old_point;
			int delta_ticket = GData.g_PlayerData.GetAccountData.ticket - protocol.activeAddTicket - old_ticket;
			
			// Runs when the tip closes, or at once when there is none. The character reveal comes
			// first and the schedule refresh after it closes. If no character was granted, the
			// schedule refreshes right away.
			Action showCharWnd = delegate() {
				if (updateChar)
                {
					GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
					GeneralWnd<GetCharWnd>.g_Self.SetData(new DB_CHARACTER_DATA[]{protocol.charData}, delegate() {
						if (GeneralWnd<AchieveWnd>.g_Self != null)
							GeneralWnd<AchieveWnd>.g_Self.RefreshSchedule(protocol.activeAddCoin, protocol.activeAddTicket);
					});
					GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
				}
				else if(GeneralWnd<AchieveWnd>.g_Self != null)
					GeneralWnd<AchieveWnd>.g_Self.RefreshSchedule(protocol.activeAddCoin, protocol.activeAddTicket);
			};
			
			// Tip choice: both gains use string 223, points alone 134, tickets alone 222. With no
			// gain and no character, showCharWnd never runs, so the schedule is not refreshed.
			if (updateCoin && delta_point > 0 &&
			    updateTicket && delta_ticket > 0)
            {
				// The last value is the ticket count without the activity bonus.
				TipWnd.Create(string.Format(TalvoviaTool.GetString(223), delta_point, delta_ticket, GData.g_PlayerData.GetAccountData.ticket - protocol.activeAddTicket), showCharWnd);
			}
			else if (updateCoin && delta_point > 0)
            {
				TipWnd.Create(string.Format(TalvoviaTool.GetString(134), delta_point), showCharWnd);
			}
			else if (updateTicket && delta_ticket > 0)
            {
				TipWnd.Create(string.Format(TalvoviaTool.GetString(222), delta_ticket, GData.g_PlayerData.GetAccountData.ticket - protocol.activeAddTicket), showCharWnd);
			}
			else if (updateChar)
				showCharWnd();
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}
	
	/// <summary>
	/// Achievement completion. Only the first granted reward is applied, checked in the order coin,
	/// character, ticket; for example tickets going from 5 to 7 show 2 and 7 with string 222.
	/// </summary>
	protected override IEnumerator OnB2C_AchieveDone(CommunicationBase e, B2C_AchieveDone protocol)
	{
		GeneralWnd<LoadingWnd>.DestroyWnd();

		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.achieveDoneData);
			
			if (protocol.coinData.aid == GData.g_PlayerData.GetAccountData.aid)
            {
				int old_point = GData.g_PlayerData.GetPoint();
				GData.g_PlayerData.UpdateData(protocol.coinData);
				
				if (GeneralWnd<MainWnd>.g_Self != null)
					GeneralWnd<MainWnd>.g_Self.Refresh();
				
				TipWnd.Create(string.Format(TalvoviaTool.GetString(134), GData.g_PlayerData.GetPoint() - old_point), null);
			}
			else if (protocol.charData.aid == GData.g_PlayerData.GetAccountData.aid)
            {
				GData.g_PlayerData.UpdateData(protocol.charData);
				GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
				GeneralWnd<GetCharWnd>.g_Self.SetData(new DB_CHARACTER_DATA[]{protocol.charData}, null);
				GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
			}
			else if (protocol.ticketData.aid == GData.g_PlayerData.GetAccountData.aid)
            {
				int old_ticket = GData.g_PlayerData.GetAccountData.ticket;
				GData.g_PlayerData.UpdateData(protocol.ticketData);
				int new_ticket = GData.g_PlayerData.GetAccountData.ticket;
				
				if (GeneralWnd<MainWnd>.g_Self != null)
					GeneralWnd<MainWnd>.g_Self.Refresh();
				
				TipWnd.Create(string.Format(TalvoviaTool.GetString(222), new_ticket - old_ticket, new_ticket), null);
			}

			if (GeneralWnd<AchieveWnd>.g_Self != null)
				GeneralWnd<AchieveWnd>.g_Self.RefreshAchieveObj();
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		yield break;
	}

	/// <summary>
	/// Play-character change: on OK the cache is updated and an open CharWnd redraws.
	/// </summary>
	protected override IEnumerator OnB2C_SetPlayCharacter(CommunicationBase e, B2C_SetPlayCharacter protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.data);
			
			if (GeneralWnd<CharWnd>.g_Self != null)
				GeneralWnd<CharWnd>.g_Self.RefreshObj(true);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Character ad reward. Ad counters are stored first. A non-zero xid means a character was won;
	/// a character missing from the table ends the handler after those counters are written but
	/// before anything else changes. A won character becomes the play boss or play character
	/// depending on isBoss.
	/// </summary>
	protected override IEnumerator OnB2C_CharacterAd(CommunicationBase e, B2C_CharacterAd protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.GetAccountData.character_ad_reset = protocol.character_ad_reset;
			GData.g_PlayerData.GetAccountData.total_advertise = protocol.total_advertise;
			GData.g_PlayerData.GetAccountData.quest_advertise = protocol.quest_advertise;
			if (protocol.charData.xid != 0)
            {
				_CHARACTER_ character = Jalbevo.XmlData<uint, _CHARACTER_>.GetData(protocol.charData.xid);
                if (character == null) yield break;

				GData.g_PlayerData.UpdateData(protocol.charData);
				GData.g_PlayerData.RemoveData(protocol.AdData);
				
				if (character.isBoss)
					GData.g_PlayerData.GetAccountData.play_boss = character.id;
				else
					GData.g_PlayerData.GetAccountData.play_character = character.id;

				GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
				GeneralWnd<GetCharWnd>.g_Self.SetData(new DB_CHARACTER_DATA[]{protocol.charData}, null);
				GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
			}
			else
            {
				// No character won: the ad data is kept and tip 95 is shown.
				GData.g_PlayerData.UpdateData(protocol.AdData);
				TipWnd.Create(TalvoviaTool.GetString(95), null);
			}
			
			if (GeneralWnd<CharWnd>.g_Self != null)
				GeneralWnd<CharWnd>.g_Self.RefreshObj(true);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
	}

	/// <summary>
	/// Ad-store reward: the tip shows the point gain measured around the update.
	/// </summary>
	protected override IEnumerator OnB2C_AdStore(CommunicationBase e, B2C_AdStore protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			int old_point = GData.g_PlayerData.GetPoint();
			GData.g_PlayerData.UpdateData(protocol.AdStoreData);

			if (GeneralWnd<BuyCoinWnd>.g_Self != null)
				GeneralWnd<BuyCoinWnd>.g_Self.Refresh();
			
			if (GeneralWnd<MainWnd>.g_Self != null)
				GeneralWnd<MainWnd>.g_Self.Refresh();
			
			TipWnd.Create(string.Format(TalvoviaTool.GetString(134), GData.g_PlayerData.GetPoint() - old_point), null);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Store purchase result. On OK coins are merged and tickets are set to the reply's absolute
	/// value, and the tip shows the gains. Whatever the result, a non-empty transaction id is
	/// confirmed with the purchaser, and the loading window is removed last.
	/// </summary>
	protected override IEnumerator OnB2C_BuyStoreGoogle(CommunicationBase e, B2C_BuyStoreGoogle protocol)
	{
        if(protocol.result == (uint)RESULT.OK)
        {
            int old_point = GData.g_PlayerData.GetPoint();
            int old_ticket = GData.g_PlayerData.GetAccountData.ticket;
            GData.g_PlayerData.UpdateData(protocol.coinData);
			GData.g_PlayerData.GetAccountData.ticket = protocol.ticket;

            if (GeneralWnd<BuyCoinWnd>.g_Self != null)
                GeneralWnd<BuyCoinWnd>.g_Self.Refresh();

            if (GeneralWnd<MainWnd>.g_Self != null)
                GeneralWnd<MainWnd>.g_Self.Refresh();

            int add_point = GData.g_PlayerData.GetPoint() - old_point;
            int add_ticket = GData.g_PlayerData.GetAccountData.ticket - old_ticket;
            // Both gains use string 223, points alone 134, tickets alone 222; with no gain no tip
            // is shown.
            if (add_point > 0 && add_ticket > 0)
                TipWnd.Create(string.Format(TalvoviaTool.GetString(223), add_point, add_ticket, GData.g_PlayerData.GetAccountData.ticket), null);
            else if (add_point > 0)
                TipWnd.Create(string.Format(TalvoviaTool.GetString(134), add_point), null);
            else if (add_ticket > 0)
                TipWnd.Create(string.Format(TalvoviaTool.GetString(222), add_ticket, GData.g_PlayerData.GetAccountData.ticket), null);
        }
        else
        {
            TalvoviaTool.SendNote((RESULT)protocol.result);
        }

        if (GameMainObj.g_Purchaser != null && protocol.transaction_id != string.Empty)
            GameMainObj.g_Purchaser.ConfirmPendingPurchase(protocol.transaction_id);

        GeneralWnd<LoadingWnd>.DestroyWnd();

        yield break;
	}
	
	/// <summary>
	/// Same flow as OnB2C_BuyStoreGoogle, for the iOS store reply.
	/// </summary>
	protected override IEnumerator OnB2C_BuyStoreIOS(CommunicationBase e, B2C_BuyStoreIOS protocol)
	{
        if (protocol.result == (uint)RESULT.OK)
        {
            int old_point = GData.g_PlayerData.GetPoint();
            int old_ticket = GData.g_PlayerData.GetAccountData.ticket;
            GData.g_PlayerData.UpdateData(protocol.coinData);
            GData.g_PlayerData.GetAccountData.ticket = protocol.ticket;

            if (GeneralWnd<BuyCoinWnd>.g_Self != null)
                GeneralWnd<BuyCoinWnd>.g_Self.Refresh();

            if (GeneralWnd<MainWnd>.g_Self != null)
                GeneralWnd<MainWnd>.g_Self.Refresh();

            int add_point = GData.g_PlayerData.GetPoint() - old_point;
            int add_ticket = GData.g_PlayerData.GetAccountData.ticket - old_ticket;
            if (add_point > 0 && add_ticket > 0)
                TipWnd.Create(string.Format(TalvoviaTool.GetString(223), add_point, add_ticket, GData.g_PlayerData.GetAccountData.ticket), null);
            else if (add_point > 0)
                TipWnd.Create(string.Format(TalvoviaTool.GetString(134), add_point), null);
            else if (add_ticket > 0)
                TipWnd.Create(string.Format(TalvoviaTool.GetString(222), add_ticket, GData.g_PlayerData.GetAccountData.ticket), null);
        }
        else
        {
            TalvoviaTool.SendNote((RESULT)protocol.result);
        }

        if (GameMainObj.g_Purchaser != null && protocol.transaction_id != string.Empty)
            GameMainObj.g_Purchaser.ConfirmPendingPurchase(protocol.transaction_id);

        GeneralWnd<LoadingWnd>.DestroyWnd();

        yield break;
	}
	
	/// <summary>
	/// Play-boss change: on OK the cache is updated and an open CharWnd redraws.
	/// </summary>
	protected override IEnumerator OnB2C_SetPlayBoss(CommunicationBase e, B2C_SetPlayBoss protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			GData.g_PlayerData.UpdateData(protocol.data);
			if (GeneralWnd<CharWnd>.g_Self != null)
				GeneralWnd<CharWnd>.g_Self.RefreshObj(true);
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
		
		yield break;
	}
	
	/// <summary>
	/// Character purchase: a character missing from the table ends the handler before coins or
	/// characters change; otherwise the bought character also becomes the play boss or play
	/// character.
	/// </summary>
	protected override IEnumerator OnB2C_BuyCharacter(CommunicationBase e, B2C_BuyCharacter protocol)
	{
		if (protocol.result == (uint)RESULT.OK)
        {
			_CHARACTER_ character = Jalbevo.XmlData<uint, _CHARACTER_>.GetData(protocol.charData.xid);
            if (character == null) yield break;

			GData.g_PlayerData.UpdateData(protocol.coinData);
			GData.g_PlayerData.UpdateData(protocol.charData);

			if (character.isBoss)
				GData.g_PlayerData.GetAccountData.play_boss = character.id;
			else
				GData.g_PlayerData.GetAccountData.play_character = character.id;

			if (GeneralWnd<CharWnd>.g_Self != null)
				GeneralWnd<CharWnd>.g_Self.RefreshObj(true);
			
			GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
			GeneralWnd<GetCharWnd>.g_Self.SetData(new DB_CHARACTER_DATA[]{protocol.charData}, null);
			GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}
	}
	
	/// <summary>
	/// Single gift claim. The claimed gift is removed whatever the result; on OK tickets are set to
	/// the reply's absolute value and tip 155 gets the count 1, the point gain, the ticket gain and
	/// the new ticket total.
	/// </summary>
	protected override IEnumerator OnB2C_GetGift(CommunicationBase e, B2C_GetGift protocol)
	{
		GData.g_PlayerData.RemoveData(protocol.removeData);

		if (protocol.result == (uint)RESULT.OK)
        {
			int old_point = GData.g_PlayerData.GetPoint();
			int old_ticket = GData.g_PlayerData.GetAccountData.ticket;
			GData.g_PlayerData.GetAccountData.ticket = protocol.ticket;
			GData.g_PlayerData.UpdateData(protocol.coinData);
			GData.g_PlayerData.UpdateData(protocol.charDatas);

			if (GeneralWnd<MainWnd>.g_Self != null)
				GeneralWnd<MainWnd>.g_Self.Refresh();
			if (GeneralWnd<GiftWnd>.g_Self != null)
				GeneralWnd<GiftWnd>.g_Self.Refresh();
			if (GeneralWnd<CharWnd>.g_Self != null)
				GeneralWnd<CharWnd>.g_Self.Refresh();
			
			int new_point = GData.g_PlayerData.GetPoint();
			int new_ticket = GData.g_PlayerData.GetAccountData.ticket;
			// Received characters are shown only after the tip closes.
			TipWnd.Create(string.Format(TalvoviaTool.GetString(155), 1, new_point - old_point, new_ticket - old_ticket, new_ticket), delegate() {
				if (protocol.charDatas.Length > 0)
				{
					GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
					GeneralWnd<GetCharWnd>.g_Self.SetData(protocol.charDatas, null);
					GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
				}
			});
		}
		else
        {
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

		GeneralWnd<LoadingWnd>.DestroyWnd();

        yield break;
	}
	
	/// <summary>
	/// Claim of all gifts: the same as OnB2C_GetGift, with the count taken from the number of
	/// removed gifts.
	/// </summary>
	protected override IEnumerator OnB2C_AllGetGift(CommunicationBase e, B2C_AllGetGift protocol)
	{
		GData.g_PlayerData.RemoveData(protocol.removeDatas);

		if (protocol.result == (uint)RESULT.OK)
        {
			int old_point = GData.g_PlayerData.GetPoint();
			int old_ticket = GData.g_PlayerData.GetAccountData.ticket;
			GData.g_PlayerData.GetAccountData.ticket = protocol.ticket;
			GData.g_PlayerData.UpdateData(protocol.coinData);
			GData.g_PlayerData.UpdateData(protocol.charDatas);
			
			if (GeneralWnd<MainWnd>.g_Self != null)
				GeneralWnd<MainWnd>.g_Self.Refresh();
			if (GeneralWnd<GiftWnd>.g_Self != null)
				GeneralWnd<GiftWnd>.g_Self.Refresh();
			if (GeneralWnd<CharWnd>.g_Self != null)
				GeneralWnd<CharWnd>.g_Self.Refresh();
			
			int new_point = GData.g_PlayerData.GetPoint();
			int new_ticket = GData.g_PlayerData.GetAccountData.ticket;
			TipWnd.Create(string.Format(TalvoviaTool.GetString(155), protocol.removeDatas.Length, new_point - old_point, new_ticket - old_ticket, new_ticket), delegate() {
				if (protocol.charDatas.Length > 0)
				{
					GeneralWnd<GetCharWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/GetCharWnd/GetCharWnd");
					GeneralWnd<GetCharWnd>.g_Self.SetData(protocol.charDatas, null);
					GeneralWnd<GetCharWnd>.g_Self.ObjShow(true);
				}
			});
		}
		else
		{
			TalvoviaTool.SendNote((RESULT)protocol.result);
		}

        GeneralWnd<LoadingWnd>.DestroyWnd();
        
        yield break;
    }
	
	/// <summary>
	/// Pushed gift list update: the cache is merged, then any open gift or main window redraws.
	/// </summary>
	protected override IEnumerator OnB2C_UpdateGift(CommunicationBase e, B2C_UpdateGift protocol)
	{
		GData.g_PlayerData.UpdateData(protocol.giftDatas);
		
		if (GeneralWnd<GiftWnd>.g_Self != null)
			GeneralWnd<GiftWnd>.g_Self.Refresh();
		
		if (GeneralWnd<MainWnd>.g_Self != null)
			GeneralWnd<MainWnd>.g_Self.Refresh();
		
		yield break;
	}
	
	/// <summary>
	/// Country ranking: this_week chooses which of the two cache slots receives the reply.
	/// </summary>
	protected override IEnumerator OnM2C_RankCountry(CommunicationBase e, M2C_RankCountry protocol)
	{
		if (protocol.this_week)
			GData.g_PlayerData.m_RankCountryThisWeek = protocol;
		else
			GData.g_PlayerData.m_RankCountryLastWeek = protocol;
		
		if (GeneralWnd<RankWnd>.g_Self != null)
			GeneralWnd<RankWnd>.g_Self.SetData(protocol);
		GeneralWnd<LoadingWnd>.DestroyWnd();
		
		yield break;
	}
	
	/// <summary>
	/// Player ranking. Before RankWnd gets the data, the Facebook SDK is initialized if needed,
	/// waiting one frame at a time until its init callback runs.
	/// </summary>
	protected override IEnumerator OnM2C_RankPlayer(CommunicationBase e, M2C_RankPlayer protocol)
	{
		if (protocol.this_week)
			GData.g_PlayerData.m_RankPlayerThisWeek = protocol;
		else
			GData.g_PlayerData.m_RankPlayerLastWeek = protocol;
		
		if (!FB.IsInitialized)
		{
			bool inited = false;
			FB.Init(delegate() {
				inited = true;
			}, null);

			while (!inited)
				yield return null;
		}
		
		if (GeneralWnd<RankWnd>.g_Self != null)
			GeneralWnd<RankWnd>.g_Self.SetData(protocol);
		GeneralWnd<LoadingWnd>.DestroyWnd();
	}
	
	/// <summary>
	/// Friend ranking with shared ranks for ties: each entry takes the previous entry's rank when
	/// their scores are equal, otherwise its position plus 1. For example scores 90, 90, 70 give
	/// ranks 1, 1, 3. Only neighbours are compared, so equal scores must be adjacent to share a
	/// rank.
	/// </summary>
	protected override IEnumerator OnM2C_RankFriend(CommunicationBase e, M2C_RankFriend protocol)
	{
		if (protocol.this_week)
        {
            for (int i = 0; i < protocol.ranks.Length; ++i)
            {
                if (i == 0) protocol.ranks[i].this_rank = 1;
                else if (protocol.ranks[i].this_score == protocol.ranks[i - 1].this_score) protocol.ranks[i].this_rank = protocol.ranks[i - 1].this_rank;
                else protocol.ranks[i].this_rank = i + 1;
            }
            GData.g_PlayerData.m_RankFriendThisWeek = protocol;
		}
		else
        {
            for (int i = 0; i < protocol.ranks.Length; ++i)
            {
                if (i == 0) protocol.ranks[i].last_rank = 1;
                else if (protocol.ranks[i].last_score == protocol.ranks[i - 1].last_score) protocol.ranks[i].last_rank = protocol.ranks[i - 1].last_rank;
                else protocol.ranks[i].last_rank = i + 1;
            }
            GData.g_PlayerData.m_RankFriendLastWeek = protocol;
        }

		// Same SDK wait as in OnM2C_RankPlayer before RankWnd is filled.
		if (!FB.IsInitialized)
		{
			bool inited = false;
			FB.Init(delegate() {
				inited = true;
			}, null);

			while (!inited)
				yield return null;
		}
		
		if (GeneralWnd<RankWnd>.g_Self != null)
			GeneralWnd<RankWnd>.g_Self.SetData(protocol);
		GeneralWnd<LoadingWnd>.DestroyWnd();
	}
	
	/// <summary>
	/// Caches the ranking that the mini-game finish handler clears when a previous record exists,
	/// then shows it if RankWnd is open.
	/// </summary>
	protected override IEnumerator OnM2C_RankIrairabou(CommunicationBase e, M2C_RankIrairabou protocol)
	{
        GData.g_PlayerData.m_RankIrairabou = protocol;
        if (GeneralWnd<RankWnd>.g_Self != null)
            GeneralWnd<RankWnd>.g_Self.SetData(protocol);
        GeneralWnd<LoadingWnd>.DestroyWnd();

        yield break;
    }

    /// <summary>
    /// Caches the ranking that the coin-collect finish handler clears, then shows it if RankWnd is
    /// open.
    /// </summary>
    protected override IEnumerator OnM2C_RankCollectCoin(CommunicationBase e, M2C_RankCollectCoin protocol)
    {
        GData.g_PlayerData.m_RankCollectCoin = protocol;
        if (GeneralWnd<RankWnd>.g_Self != null)
            GeneralWnd<RankWnd>.g_Self.SetData(protocol);
        GeneralWnd<LoadingWnd>.DestroyWnd();

        yield break;
    }
}
