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
        // Handles at most one queued message from each queue per frame, dispatching on its update
        // type.
        if(mData.m_krRGI.Count != 0)
        {
            ReceviceGameInfo tmpInfo = mData.m_krRGI.Dequeue();
            switch (tmpInfo.m_btUpdateType)
            {
                case 7:
                    m_KRM.KR_Data_Load(tmpInfo);
                    break;
                case 8:
                    m_KRM.MoppingUpStartSuccess(tmpInfo);
                    break;
                case 9:
                    m_KRM.KR_MoppingUp_TimeUp(tmpInfo);
                    break;
                case 10:
                    m_KRM.KR_GetReward_MoppingUp(tmpInfo);
                    break;
                default:
                    Debug.Log("Error:" + tmpInfo.m_btUpdateType);
                    break;
            }
        }

        if(mData.m_errorRGI.Count > 0)
        {
            ReceviceGameInfo tmpInfo = mData.m_errorRGI.Dequeue();
            // Only error types 109 and 110 are acted on; other error messages are dequeued and
            // dropped.
            if (tmpInfo.m_btUpdateType == 110 || tmpInfo.m_btUpdateType == 109)
            {
                m_KRM.NoGameCoin(tmpInfo);
            }
        }
	}
}
