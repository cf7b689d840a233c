/*
 * Pumps server replies from the TankData singleton into KRManage. Each frame it takes at most one
 * message from each queue: from m_krRGI it sends the load, start, time-up and reward responses to
 * their KRManage handlers. From m_errorRGI it passes on only the errors for too little ACET or
 * RMB.
 */
using GameProtocol.MsgID;
using UnityEngine;
using OurGame.GlobalVariable;

public class KRDataHandle : MonoBehaviour {

    protected TankData mData;
    public KRManage m_KRM;
	// Use this for initialization
	void Start () {
        mData = TankData.GetInstance();
    }
	
	private void OnEnable()
	{
        mData = TankData.GetInstance();
	}
	// Update is called once per frame
	void Update () {
        // Only one message is handled per frame, so a backlog of n messages takes n frames to
        // clear.
        if(mData.m_krRGI.Count != 0)
        {
            ReceviceGameInfo tmpInfo = mData.m_krRGI.Dequeue();
            switch (tmpInfo.m_btUpdateType)
            {
                case (byte)GarageResponse.Garage_Response_MoppingUp_Load:
                    m_KRM.KR_Data_Load(tmpInfo);
                    break;
                case (byte)GarageResponse.Garage_Response_MoppingUp_Start_Success:
                    m_KRM.MoppingUpStartSuccess(tmpInfo);
                    break;
                case (byte)GarageResponse.Garage_Response_MoppingUp_Success:
                    m_KRM.KR_MoppingUp_TimeUp(tmpInfo);
                    break;
                case (byte)GarageResponse.Garage_Response_Get_MoppingUp_Reward_Success:
                    m_KRM.KR_GetReward_MoppingUp(tmpInfo);
                    break;
                default:
                    Debug.Log("Error:" + tmpInfo.m_btUpdateType);
                    break;
            }
        }

        // Error messages of any other type are dequeued and dropped.
        if(mData.m_errorRGI.Count > 0)
        {
            ReceviceGameInfo tmpInfo = mData.m_errorRGI.Dequeue();
            if (tmpInfo.m_btUpdateType == (byte)GarageResponse.Garage_Response_Error_Poor_ACET || tmpInfo.m_btUpdateType == (byte)GarageResponse.Garage_Response_Error_Poor_RMB)
            {
                m_KRM.NoGameCoin(tmpInfo);
            }
        }
	}
}
