/*
 * Server list entry for one connection. Create instantiates the prefab, parents and initializes
 * it, fills it from the connection and shows it. SetData copies the address and port and chooses
 * sprites and state text from eState. Ini routes clicks on the object to m_Event subscribers.
 */
using UnityEngine;
using Jalbevo;

public class ServerObj : GeneralObj {
	public UILabel m_ServerObjName;
	public UISprite m_Bg;
	public UISprite m_Ball;
	public UILabel m_State;
	
	[HideInInspector]
	public string m_pIP;
	[HideInInspector]
	public int m_nPort;
	public _CONNECTION_ m_Connect;
	public event System.Action m_Event;
	
	public static ServerObj Create(Transform parent, _CONNECTION_ aConnection)
	{
		ServerObj obj = (Instantiate (Resources.Load("ResGUI/LoginWnd/ServerObj")) as GameObject).GetComponent<ServerObj>();
		obj.transform.parent = parent;
		BantimeTool.GameObjectIni<ServerObj>(obj);
		
		obj.SetData (aConnection);
		
		obj.ObjShow (true);
		
		return obj;
	}
	
	protected override void Ini ()
	{
		base.Ini ();
		// Assignment replaces any onClick handler already on this object's listener.
		UIEventListener.Get(gameObject).onClick = ClickEvent;
	}
	
	void ClickEvent(GameObject go)
	{
		if (m_Event != null)
			m_Event();
	}

    public void SetData(_CONNECTION_ aConnection)
	{
		// A null argument is replaced by the first entry in the connection table.
		if (aConnection == null)
		{
			foreach (_CONNECTION_ data in XmlData<uint,_CONNECTION_>.All)
			{
				aConnection = data;
				break;
			}
		}

		m_Connect = aConnection;
		m_pIP = aConnection.pIP;
		m_nPort = aConnection.nPort;
						
		// A state outside these three cases leaves the sprites and state text as they were.
		switch(aConnection.eState)
		{
		case _CONNECTION_.STATE.GOOD:
			m_Bg.spriteName = "227";
			m_Ball.spriteName = "229";
			m_State.text = BantimeTool.GetString(m_State, 254);
			break;
		
		case _CONNECTION_.STATE.NORMAL:
			m_Bg.spriteName = "226";
			m_Ball.spriteName = "231";
			m_State.text = BantimeTool.GetString(m_State, 253);
			break;
		
		case _CONNECTION_.STATE.FULL:
			m_Bg.spriteName = "228";
			m_Ball.spriteName = "230";
			m_State.text = BantimeTool.GetString(m_State, 252);
			break;
		}

        m_ServerObjName.text = aConnection.pName;
		// The object is named after the connection id, e.g. id 5 gives "5".
		name = aConnection.id.ToString();
	}
}
