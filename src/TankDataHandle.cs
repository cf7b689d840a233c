/*
 * Pumps garage responses from the TankData singleton into TankManage, handling at most one normal
 * message and one error message per frame. The byte response type selects the TankManage handler,
 * and unknown types are only logged.
 */
using UnityEngine;
using LitJson;

public class TankDataHandle : MonoBehaviour
{
    protected TankData mData;
	public TankManage TM;

	private void Start()
    {
	    mData = TankData.GetInstance();
    }
	
	private void OnEnable()
	{
		mData = TankData.GetInstance();
	}

	private void Update()
    {
        if (mData.m_queRGI.Count != 0)
        {
            // Only one response is handled per frame, so a burst of messages is spread over
            // several frames.
            var rgi = mData.m_queRGI.Dequeue();

			switch(rgi.m_btUpdateType)
			{
				case (byte)GarageResponse.Garage_Response_Load: //登陆！
					TM.MsgLoad(rgi);
					break;
				case (byte)GarageResponse.Garage_Response_Buy_Garage_Success:
					TM.BuyGarageSuccess(rgi);
					break;
				case (byte)GarageResponse.Garage_Response_Buy_Item_Success:
					TM.BuyItemSuccess(rgi);
					break;
				case (byte)GarageResponse.Garage_Response_Buy_Vehicle_Success:
					TM.BuyVehicleSuccess(rgi);
					break;
				case (byte)GarageResponse.Garage_Response_Item_TimeUp:
					TM.ItemTimeUp(rgi);
					break;
				case (byte)GarageResponse.Garage_Response_Vehicle_Create_Success:
					TM.VehicleComplete(rgi);
					break;
				case (byte)GarageResponse.Garage_Response_Get_Vehicle_Reward_Success:
					TM.GetTankReward(rgi);
					break;

				case (byte)GarageResponse.Garage_Response_Error_Poor:
					TM.NoGameCoin(rgi);
					break;
				default:
					Debug.Log("Error:"+rgi.m_btUpdateType);
					break;
			}
        }

        if (mData.m_errorRGI.Count > 0)
        {
            var rgi = mData.m_errorRGI.Dequeue();

            // From the error queue only the two insufficient-funds types are acted on; every other
            // entry is dequeued and dropped.
            if (rgi.m_btUpdateType == (byte)GarageResponse.Garage_Response_Error_Poor_ACET ||rgi.m_btUpdateType ==(byte)GarageResponse.Garage_Response_Error_Poor_RMB)
                TM.NoGameCoin(rgi);
        }
    }
}
