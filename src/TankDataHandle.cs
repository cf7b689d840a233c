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

	/// <summary>
	/// Handles at most one queued message and one error per frame, so a burst of messages is spread
	/// over several frames.
	/// </summary>
	private void Update()
    {
        if (mData.m_queRGI.Count != 0)
        {
            var rgi = mData.m_queRGI.Dequeue();

			switch(rgi.m_btUpdateType)
			{
				case 0: //登陆！
					TM.MsgLoad(rgi);
					break;
				case 1:
					TM.BuyGarageSuccess(rgi);
					break;
				case 2:
					TM.BuyItemSuccess(rgi);
					break;
				case 3:
					TM.BuyVehicleSuccess(rgi);
					break;
				case 4:
					TM.ItemTimeUp(rgi);
					break;
				case 5:
					TM.VehicleComplete(rgi);
					break;
				case 6:
					TM.GetTankReward(rgi);
					break;

				case 101:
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

            // Only error types 110 and 109 are acted on; any other error is dequeued and dropped.
            if (rgi.m_btUpdateType == 110 ||rgi.m_btUpdateType ==109)
                TM.NoGameCoin(rgi);
        }
    }
}
