/*
 * Picks a random band index from per-type threshold tables. GetNum draws a value from 0 to 1000,
 * and GetKey finds the half-open band [row[i], row[i+1]) that holds it. The row comes from m_Type,
 * taken from the mid table or the out table. Ins creates the single instance on demand.
 */
using UnityEngine;

public class DataManage : MonoBehaviour {

    private static DataManage _Ins = null;

    public PoolType m_Type = PoolType.T1;

    public static float[] m_MidPans = new float[] {
     0f,
     50f,
     85f,
     95f,
     200f
};

    public static float[] m_OutPans = new float[] {
0f,25f,27.5f,35f,50f,75f,77.5f,85f,200f
};

    public float[,] m_MidPansG = new float[,] {
         { 0f,300f,700f,900f,2000f },
         { 0f,500f,800f,950f,2000f },
         { 0f,650f,900f,980f,2000f },
         { 0f,800f,950f,995f,2000f }
     };

    public float[,] m_OutPansG = new float[,] {
        {0f,150f,200f,300f,500f,650f,700f,800f,2000f},
        {0f,250f,275f,350f,500f,750f,775f,850f,2000f},
        {0f,325f,335f,375f,500f,825f,835f,875f,2000f},
        {0f,400f,402.5f,425f,500f,900f,902.5f,925f,2000f}
    };

    public static DataManage Ins
    {
        get
        {
            // On first access a new GameObject named DataManage is created to host the component;
            // later calls return that same one.
            if (_Ins == null)
            {
                _Ins = new GameObject("DataManage").AddComponent<DataManage>();
            }
            return _Ins;
        }
    }

    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// Returns i where row[i] &lt;= value &lt; row[i+1]. In mid row 0, a value of 450 lies in [300,
    /// 700) and gives 1. (int)m_Type must be a row index from 0 to 3.
    /// </summary>
    public int GetKey(bool isMid,float value)
    {
        if (isMid)
        {
            for (int i = 0; i < m_MidPansG.GetLength(1) - 1; i++)
            {
                if (value >= m_MidPansG[(int)m_Type, i] && value < m_MidPansG[(int)m_Type, i + 1])
                {
                    return i;
                }
            }
            throw new System.Exception("Mid Run Error");
        }
        for(int i = 0; i < m_OutPansG.GetLength(1)-1; i++)
        {
            if (value >= m_OutPansG[(int)m_Type, i] && value < m_OutPansG[(int)m_Type, i + 1])
            {
                return i;
            }
        }
        throw new System.Exception("Out Run Error");
    }

    public int GetNum(bool isMid)
    {
        // Every row starts at 0 and ends at 2000, so a draw from 0 to 1000 always lands in a band
        // and the exceptions in GetKey cannot fire here.
        return GetKey(isMid, Random.Range(0f,1000f));
    }

    
}
