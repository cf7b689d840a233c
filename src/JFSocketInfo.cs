/*
 * Defines the integer event ids, the GameState event object, a dispatcher that keeps one multicast
 * handler and one GameObject per id, and the JFSocketInfo singleton holding the last decoded
 * server reply. Network code raises events through StateEventMgr.Ins, whose handlers run
 * synchronously on the calling thread, and writes reply data into JFSocketInfo.Ins.
 */
using UnityEngine;
using System.Collections.Generic;

public class EVENTID
{
	public static int EVENTID_LOGIN_SUCCED = 1;
	/// <summary>
	/// Has no initializer, so it is 0, an id no other member uses.
	/// </summary>
	public static int EVENTID_LOGIN_FAILED;
	public static int EVENTID_REGISTER_SUCCED = 2;
	public static int EVENTID_REGISTER_ALREADY = 3;
	public static int EVENTID_REGISTER_ACCOUNT_NOT_FIX = 4;
	public static int EVENTID_REGISTER_PASSWORD_NOT_FIX = 5;
	public static int EVENTID_CHANGE_PASSWORD_SUCCED = 6;
	public static int EVENTID_CHANGE_PASSWORD_NO_ACCOUNT = 7;
	public static int EVENTID_CHANGE_PASSWORD_NOT_OLD_PASSWORD = 8;
	public static int EVENTID_BATTLE_LOGIN_SUCCED = 9;
	public static int EVENTID_BATTLE_LOGIN_FAILED = 10;
	public static int EVENTID_BATTLE_CREATE_ROLEID_SUCCED = 11;
	public static int EVENTID_BATTLE_CREATE_ROLEID_FAILED = 12;
	public static int EVENTID_BATTLE_ENTER_LOBBY_SUCCED = 13;
	public static int EVENTID_BATTLE_ENTER_LOBBY_FAILED = 14;
	public static int EVENTID_BATTLE_ATTRIBUTE_CHANGE = 15;
	public static int EVENTID_BATTLE_ALREADY_LOGIN = 16;
	public static int EVENTID_NETWORK_ERROR = 17;
	public static int EVENTID_INTEGRAL_UI = 19;
	public static int EVENTID_VERSION_ERROR = 20;
	public static int EVENTID_PING_ERROR = 21;
	public static int EVENTID_GetAccessory = 22;
	public static int EVENTID_TRANSOPEN = 23;
	public static int EVENTID_TRANSLOG = 24;
	public static int EVENTID_TRANSPASSSET = 25;
	public static int EVENTID_TRANSPASSRESET = 26;
	public static int EVENTID_TRANSTRADECONFIRM = 27;
	public static int EVENTID_TRANSTRADECONFIRMAGIAN = 28;
	public static int EVENTID_SOCKET_END = 29;
	public static int EVENTID_LOGIN_UCHAIN = 30;
	public static int EVENTID_VERSION_TRUE = 18;
	public static int EVENTID_VERSION_FALSE = 31;
}
public class GameState 
{
	protected int m_iEventId;
	protected int m_iEventCode;
	/// <summary>
	/// Resolves to UnityEngine.Object, since this file imports UnityEngine and not System.
	/// </summary>
	protected Object m_Influener;
	/// <summary>
	/// A call with only the id and code binds here, leaving the influencer null for DispatchEvent
	/// to fill.
	/// </summary>
	public GameState(int eventId,int eventCode=0)
	{
		this.m_iEventId = eventId;
		this.m_iEventCode = eventCode;
	}
	public GameState(int eventId,int eventCode,Object influener=null)
	{
		this.m_iEventId 		= eventId;
		this.m_iEventCode 		= eventCode;
		this.m_Influener	= influener;
	}
	public int EventID
	{
		get
		{
			return this.m_iEventId;
		}
	}
	public int EventCode
	{
		get
		{
			return this.m_iEventCode;
		}
	}
	public Object GetInflu()
	{
		return this.m_Influener;
	}

	public void SetInfu(Object obj)
	{
		this.m_Influener=obj;
	}
	
}
public class StateEventDispatcher
{
	public delegate void EventHandler(GameState gs);

	public struct ObjHandler
	{
		public GameObject m_Obj;
		public EventHandler m_handler;

		public ObjHandler(GameObject obj,EventHandler hander)
		{
			m_Obj = obj;
			m_handler = hander;
		}
	}

	/// <summary>
	/// The stored GameObject is whichever one was passed by the latest add or remove for that id.
	/// </summary>
	private Dictionary <int,ObjHandler> mEventHandlePool =new Dictionary<int, ObjHandler> ();
	public StateEventDispatcher ()
	{
	}

	
	public void AddEventListener(int eventId,EventHandler handler, GameObject obj) 
	{ 
		EventHandler temp;
		if(this.mEventHandlePool.ContainsKey(eventId))
		{
			temp=this.mEventHandlePool[eventId].m_handler;
			temp+=handler;
			this.mEventHandlePool[eventId]=new ObjHandler(obj,temp);
		}
		else
		{
			this.mEventHandlePool.Add(eventId,new ObjHandler(obj,handler));
		}
	} 
	
	//移除事件监听 
	public void RemoveEventListener(int eventId,EventHandler handler,GameObject obj) 
	{ 
		EventHandler temp;
		if(this.mEventHandlePool.ContainsKey(eventId))
		{
			temp=this.mEventHandlePool[eventId].m_handler;
			temp-=handler;
			this.mEventHandlePool[eventId]=new ObjHandler(obj,temp);
			// Removing the last handler drops the entry, so DispatchEvent then ignores that id.
			if(temp==null)
			{
				this.mEventHandlePool.Remove(eventId);
			}
		}
	}
	
	/// <summary>
	/// Null states and ids with no entry are ignored. A state without an influencer gets the stored
	/// GameObject written into it, and that change stays on the GameState afterwards.
	/// </summary>
	public void DispatchEvent(GameState st)
	{ 
		if(st!=null&&this.mEventHandlePool.ContainsKey(st.EventID))
		{
			EventHandler temp=this.mEventHandlePool[st.EventID].m_handler;
			if(st.GetInflu()==null)
			{
				st.SetInfu(this.mEventHandlePool[st.EventID].m_Obj);
			}
			if(temp!=null)
			{
				temp(st);
			}
			
		}
	} 
}
/// <summary>
/// The dispatcher the scripts reach as StateEventMgr.Ins.
/// </summary>
public class StateEventMgr : StateEventDispatcher
{
	public static StateEventMgr Ins = new StateEventMgr();

	public void RemoveListener(int eventId,EventHandler handler,GameObject obj)
	{
		RemoveEventListener(eventId,handler,obj);
	}
}
public class JFSocketInfo  {

	/// <summary>
	/// Created on first access through Ins and shared by JFSocket's receive thread and other code.
	/// </summary>
	private static JFSocketInfo instance = null;
	public RegisterReceviceInfo m_RReInfo;
	/// <summary>
	/// Not created in the constructor, so it stays null until a login-type reply is stored.
	/// </summary>
	public LoginReceviceInfo m_LReInfo;

    public ReceviceChangePasswordInfo m_CPaInfo;

	public ushort m_Len_Account;
	public string m_Account;
	public ushort m_Len_Password;
	public string m_Password;



	public bool isRecevice = false;

	/// <summary>
	/// SendMessage sets REGISTER before a registration; SplitPackage sets it from each handled
	/// reply.
	/// </summary>
	public SockeInfo m_Info = SockeInfo.NULL_INFO;



	public bool m_regTrue = false;

    public JFSocketInfo()
	{
		m_RReInfo = new RegisterReceviceInfo ();
        m_CPaInfo = new ReceviceChangePasswordInfo();
    }
	public static JFSocketInfo Ins
	{
		get
		{
			if(instance == null)
				instance = new JFSocketInfo ();
			return instance;
		}
	}
}
