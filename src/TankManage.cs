/*
 * Sends garage requests over the battle socket and applies the server replies that TankDataHandle
 * routes to the public handlers. Per-garage arrays hold item and vehicle countdowns, build state,
 * opened state and the vehicle being built. The handlers update these arrays, mirror deadlines
 * into TankAllTime, refresh the matching GarageManage through ReGet and queue scrolling messages
 * prefixed with headStr. OnEnable sends the load request, and MsgLoad handles its reply.
 */
using UnityEngine;
using System;

public class TankManage : MonoBehaviour{
	public GarageManage[] m_Garages;
	public BattleSocket m_Socket;
	public PanelManage m_PM;
	/// <summary>
	/// Each array has one slot per garage, indexed by GarageIndex.
	/// </summary>
	public float[] m_curItemTime = new float[(int)GarageIndex.MAX];
	/// <summary>
	/// uint.MaxValue marks a finished vehicle; VehicleComplete sets it and MsgLoad recognises it.
	/// </summary>
	public uint[] m_curVehicleTime =  new uint[(int)GarageIndex.MAX];
	public bool[] m_curGarageState =  new bool[(int)GarageIndex.MAX];
	public bool[] m_curItemState = new bool[(int)GarageIndex.MAX];
	public byte[] m_curVehicleGarage = new byte[(int)GarageIndex.MAX];
	public bool[] m_OpenGarageState = new bool[(int)GarageIndex.MAX];
	public GameObject[] m_SuccessObj;
	string headStr = "";

	/// <summary>
	/// headStr is built in Awake, so OnEnable on the first activation already uses the prefix.
	/// </summary>
	void Awake () 
	{
		headStr = " "+ParXmlLanguage.LangList[89]+"：";
	}
	
	void OnEnable()
	{
		// The socket is fetched on each enable before the load request, and the Send* methods use
		// this reference.
		m_Socket = m_PM.GetBattle ();
		var gis = new GameInfoSend ();
		gis.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Load_Garage;
		gis.m_mIndexGarage = 0;
		m_Socket.SendMessage (gis,BattleSockeInfo.GAME_STATE);

		var str = headStr+ParXmlLanguage.LangList[106];
		productslider.DanMuStrings.Enqueue(str);
	}

	void OnDisable()
	{

	}
	
	void Update () 
	{
	
	}
	
	public void SendOpenJixiebi(int garage)
	{
		var gis = new GameInfoSend ();
		gis.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Buy_Item;
		gis.m_mIndexGarage = (byte)garage;
		gis.m_mItemIndex = 0;
		gis.m_mVehicleIndex = 0;
		m_Socket.SendMessage (gis,BattleSockeInfo.GAME_STATE);
	}
	public void SendOpenGarage(int index)
	{
		var gis = new GameInfoSend ();
		gis.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Buy_Garage;
		gis.m_mIndexGarage = (byte)index;
		gis.m_mItemIndex = 0;
		gis.m_mVehicleIndex = 0;
		m_Socket.SendMessage (gis,BattleSockeInfo.GAME_STATE);
	}
	
	public void SendGetReward(int garage,int index)
	{
		var gis = new GameInfoSend ();
		gis.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Get_Reward;
		gis.m_mIndexGarage = (byte)garage;
		gis.m_mVehicleIndex = (byte)index;
		Debug.Log("游戏奖励"+gis.m_mVehicleIndex);
		gis.m_mItemIndex = 0;
		m_Socket.SendMessage (gis,BattleSockeInfo.GAME_STATE);
	}

	public void SendOpenVehicle(int garage,int index)
	{
		var gis = new GameInfoSend ();
		gis.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Buy_Vehicle;
		gis.m_mIndexGarage = (byte)garage;
		gis.m_mItemIndex = 0;
		gis.m_mVehicleIndex = (byte)index;
		print (gis.m_mVehicleIndex);
		m_Socket.SendMessage (gis,BattleSockeInfo.GAME_STATE);
	}
	
	/// <summary>
	/// Rebuilds all per-garage state from the load reply. A nonzero time means a running item or
	/// vehicle, and each TankAllTime deadline is reset to now plus the received seconds.
	/// </summary>
	public void MsgLoad(ReceviceGameInfo RGI)
	{
		for(int i=0;i<(int)GarageIndex.MAX;i++)
		{
			m_curVehicleTime[i] = RGI.m_dwAPPVehicleStartTime[i];
			// For each garage, only the item column for GarageIndex.One is read.
			m_curItemTime[i] = RGI.m_dwItemStartTime[i,(int)GarageIndex.One];
			m_curGarageState[i] = m_curVehicleTime[i]>0?true:false;
			m_curItemState[i] = m_curItemTime[i]>0?true:false;
			// Garage i counts as open when bit i+1 of m_Garage is set. For i = 0 the mask is 2,
			// and the test compares it with 2^1 = 2.
			m_OpenGarageState[i] = (RGI.m_Garage & 2<<i) == Math.Pow(2,i+1);
			m_curVehicleGarage[i] = RGI.m_dwAPPVehicleIndex[i];
			TankAllTime.Ins().ReSetMaxTime(i,true,(uint)m_curItemTime[i]);
			if(m_curGarageState[i])
			{
				// A finished vehicle gets zero remaining time and a completion message; otherwise
				// the message shows the seconds left.
				if(m_curVehicleTime[i] == uint.MaxValue)
				{
					TankAllTime.Ins().ReSetMaxTime(i,false,0);
					var str = headStr+ParXmlLanguage.LangList[107]+GetTankName(i+1)+ParXmlLanguage.LangList[108];
					productslider.DanMuStrings.Enqueue(str);
				}
				else
				{
					TankAllTime.Ins().ReSetMaxTime(i,false,m_curVehicleTime[i]);
					var str = headStr+ParXmlLanguage.LangList[107]+GetTankName(i+1)+ParXmlLanguage.LangList[109]+m_curVehicleTime[i]+ParXmlLanguage.LangList[110];
					productslider.DanMuStrings.Enqueue(str);
				}
			}
			if(m_Garages[i]!=null)
				m_Garages[i].ReGet();
		}
		Debug.Log("Info Load Msg");
	}
	/// <summary>
	/// Maps 1 and 2 to localized tank names (MsgLoad passes the garage index plus one); any other
	/// value gives an empty string.
	/// </summary>
	public string GetTankName(int index)
	{
		if(index == 1)
		{
			return ParXmlLanguage.LangList[165];
		}
		if(index == 2)
		{
			return ParXmlLanguage.LangList[164];
		}
		return string.Empty;
	}
	
	
	public void BuyGarageSuccess(ReceviceGameInfo RGI)
	{
		productslider.DanMuStrings.Enqueue(headStr+ParXmlLanguage.LangList[111]);
		m_OpenGarageState[RGI.m_mIndexGarage] = true;
		if(m_SuccessObj[RGI.m_mIndexGarage] != null)
			m_SuccessObj[RGI.m_mIndexGarage].SetActive(true);
		m_Garages[RGI.m_mIndexGarage].ReGet();
		Debug.Log("Buy Grarge Success");
	}
	
	public void BuyItemSuccess(ReceviceGameInfo RGI)
	{
		// The arrays and GarageManage here are indexed by m_ItemIndex, while the TankAllTime
		// deadline uses m_mIndexGarage.
		m_curItemTime[RGI.m_ItemIndex] = RGI.m_ItemCountDownTime;
		m_curItemState[RGI.m_ItemIndex] = true;
		TankAllTime.Ins().SetMaxTime(RGI.m_mIndexGarage,true,TankAllTime.Ins().GetDateTime(RGI.m_ItemCountDownTime));
		
		m_Garages[RGI.m_ItemIndex].ReGet();
		m_Garages [RGI.m_ItemIndex].m_Anim [3].Play ("GameOut");

		productslider.DanMuStrings.Enqueue(headStr+ParXmlLanguage.LangList[112]);
		Debug.Log("Buy Item Success");
	}
	
	public void BuyVehicleSuccess(ReceviceGameInfo RGI)
	{
		// Schedules a notification with the vehicle name and countdown, then records the vehicle
		// as building in its garage.
		NotificationManager.Instance.UpdateTankTime(ParXmlLanguage.LangList[107]+StateValueParse.GetCarToName(RGI.m_mIndexGarage,RGI.m_VehicleIndex)+ParXmlLanguage.LangList[113],RGI.m_VehicleCountDownTime);
		m_curVehicleTime[RGI.m_mIndexGarage] = RGI.m_VehicleCountDownTime;
		m_curGarageState[RGI.m_mIndexGarage] = true;
		m_curVehicleGarage[RGI.m_mIndexGarage] = RGI.m_VehicleIndex;
		TankAllTime.Ins().SetMaxTime(RGI.m_mIndexGarage,false,TankAllTime.Ins().GetDateTime(RGI.m_VehicleCountDownTime));
		Debug.Log(RGI.m_VehicleIndex);
		m_Garages[RGI.m_mIndexGarage].ReGet();
		productslider.DanMuStrings.Enqueue(headStr+ParXmlLanguage.LangList[114]);
		Debug.Log("Buy Vehicle Success");
	}
	
	public void GetTankReward(ReceviceGameInfo RGI)
	{
		m_curGarageState[RGI.m_mIndexGarage] = false;
		m_curVehicleTime[RGI.m_mIndexGarage] = 0;

		// A value above 100 is passed to GetRewardSuccess and GetAssetData to name the reward.
		// Otherwise 0 is passed, and the name comes from the garage's vehicle reward.
		if(RGI.m_VehicleCountDownTime > 100){
			m_Garages[RGI.m_mIndexGarage].GetRewardSuccess(m_curVehicleGarage[RGI.m_mIndexGarage],(int)RGI.m_VehicleCountDownTime);

			var str = headStr+ParXmlLanguage.LangList[115]+"<color=#FFC900FF>" + StateValueParse.GetAssetData((int)RGI.m_VehicleCountDownTime).m_Name+"</color>";
			productslider.DanMuStrings.Enqueue(str);
		}else{
			m_Garages[RGI.m_mIndexGarage].GetRewardSuccess(m_curVehicleGarage[RGI.m_mIndexGarage],0);

			var gameName = StateValueParse.GetCarToReward(RGI.m_mIndexGarage,m_curVehicleGarage[RGI.m_mIndexGarage]);
			var str = headStr+ParXmlLanguage.LangList[115]+" <color=#FFC900FF>"+gameName+"</color> "+ParXmlLanguage.LangList[105];
			productslider.DanMuStrings.Enqueue(str);
		}

		m_Garages[RGI.m_mIndexGarage].ReGet();
	}
	
	public void NoGameCoin(ReceviceGameInfo RGI)
	{
		Debug.Log("NoCoin"+RGI.m_mIndexGarage);
		m_Garages[RGI.m_mIndexGarage].OpenGameObj();
	}

	public void ItemTimeUp(ReceviceGameInfo RGI)
	{
		// Clears the item countdown, plays GameIn as the counterpart of the GameOut played on
		// purchase, and sets the item deadline to now.
		m_curItemTime[RGI.m_ItemIndex] = 0;
		m_Garages [RGI.m_ItemIndex].m_Anim [3].Play ("GameIn");
		TankAllTime.Ins().ReSetMaxTime(RGI.m_mIndexGarage,true,0);

		m_Garages[RGI.m_mIndexGarage].ReGet();
		productslider.DanMuStrings.Enqueue(headStr+ParXmlLanguage.LangList[116]);
		Debug.Log("Item Time Up");
	}
	
	public void VehicleComplete(ReceviceGameInfo RGI)
	{
		// The deadline is set to now, so TankAllTime reports zero remaining for this vehicle.
		m_curVehicleTime[RGI.m_mIndexGarage] = uint.MaxValue;
		m_curVehicleGarage[RGI.m_mIndexGarage] = RGI.m_VehicleIndex;
		TankAllTime.Ins().ReSetMaxTime(RGI.m_mIndexGarage,false,0);
		m_Garages[RGI.m_mIndexGarage].ReGet();
		productslider.DanMuStrings.Enqueue(headStr+ParXmlLanguage.LangList[117]);
		
		Debug.Log("Vehicle Complete");
	}
}
