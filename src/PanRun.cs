/*
 * Runs a two-wheel spin game. A button queues 1, 10 or 100 spins in Num, each at its own speed,
 * and Update starts one spin whenever isRun is false. Each spin takes 10 coins into the static
 * pool and gets both sector indices from DataManage. It then rotates the inner wheel, then the
 * outer wheel when the first tween completes, and finally pays 10 × Ag_Out × Ag_Mid. The buttons
 * stay disabled until the last queued spin has started.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanRun : MonoBehaviour
{
    public Transform m_keyIn;
    public Transform m_keyOut;
    public Button[] m_Bts;
    /// <summary>
    /// Payout multiplier per inner-wheel sector. There are four sectors, each 90° wide.
    /// </summary>
    public static int[] Ag_Mid = new int[] { 0, 1, 2, 3 };
    /// <summary>
    /// Payout multiplier per outer-wheel sector. There are eight sectors, each 45° wide.
    /// </summary>
    public static int[] Ag_Out = new int[] { 0, 10, 5, 1, 0, 10, 5, 1 };
    protected int Num;
    protected bool isRun;
    protected float m_RunSpeed;
    public GameObject m_TextPrefabs;
    public int int_In;
    public int int_Out;
    public static float m_CurCoin = 1000;
    public static float m_CoinPool = 5000;

    // Use this for initialization
    void Start()
    {
        Num = 0;
        isRun = false;
    }
    public void onClickOne()
    {
        CloseAllBts();
        m_RunSpeed = 0.8f;
        Num = 1;
    }
    public void onClickTen()
    {
        CloseAllBts();
        m_RunSpeed = 0.2f;
        Num = 10;
    }
    public void onClickSourt()
    {
        CloseAllBts();
        m_RunSpeed = 0.08f;
        Num = 100;
    }
    public void onClickStart()
    {
        GoRun();
    }
    public void OpenAllBts()
    {
        for(int i =0;i<m_Bts.Length;i++)
        {
            m_Bts[i].enabled = true;
        }
    }
    public void CloseAllBts()
    {
        for (int i = 0; i < m_Bts.Length; i++)
        {
            m_Bts[i].enabled = false;
        }
    }
    public void GoRun()
    {
        m_CurCoin -= 10;
        m_CoinPool += 10;
        m_keyIn.transform.localRotation = Quaternion.identity;
        m_keyOut.transform.localRotation = Quaternion.identity;
        int_In = DataManage.Ins.GetNum(true);
        int_Out = DataManage.Ins.GetNum(false);
        onReturnSet();
    }
    public void onReturnSet()
    {
        // Both arguments are ints, so rand is a whole number of extra turns from 0 to 3. For
        // example, offset −30, int_In 2 and rand 1 give −30 − 180 − 360 = −570°. At speed 0.8 the
        // rotation lasts 1.6 s.
        float result = Random.Range(-90f, 0);
        float rand = Random.Range(0, 4);
        result += int_In * -90f;
        result += rand * -360f;
        m_keyIn.DOLocalRotate(new Vector3(0, 0, result), 2f * m_RunSpeed, RotateMode.FastBeyond360)
            .OnComplete(OutPanReturn);
    }
    public void OutPanReturn()
    {
        OutPanRun();
    }
    public void OutPanRun()
    {
        float result = Random.Range(-45f, 0);
        float rand   = Random.Range(0, 4);
        result += int_Out * -45f;
        result += rand * -360f;
        m_keyOut.DOLocalRotate(new Vector3(0, 0, result), 3f * m_RunSpeed, RotateMode.FastBeyond360)
             .OnComplete(prineOut);
    }
    public void prineOut()
    {
        isRun = false;
        // Example: int_In 3 and int_Out 1 give 10 × 10 × 3 = 300 coins. Inner sector 0 always pays
        // 0.
        int win = 10 * Ag_Out[int_Out] * Ag_Mid[int_In];
        m_CurCoin += win;
        m_CoinPool -= win;
        GameObject temp = Instantiate(m_TextPrefabs,this.transform);
        temp.GetComponent<Text>().text = "+" + win;
        print("WinCoin"+ win);
    }
    // Update is called once per frame
    void Update()
    {
        // isRun is set back to false only in prineOut, so spins never overlap.
        if(Num >0 &&!isRun)
        {
            isRun = true;
            Num--;
            onClickStart();
            if(Num == 0)
            {
                OpenAllBts();
            }
        }
    }
    /// <summary>
    /// Maps the pool to a tier using inclusive lower bounds. For example, a pool of 4000 gives T2
    /// and a pool of exactly 5000 gives T1.
    /// </summary>
    public void ControlPool()
    {
        if(m_CoinPool >= 10000f)
        {
            DataManage.Ins.m_Type = PoolType.T0;
        }
        else if(m_CoinPool >= 5000f)
        {
            DataManage.Ins.m_Type = PoolType.T1;
        }
        else if (m_CoinPool >= 3000f)
        {
            DataManage.Ins.m_Type = PoolType.T2;
        }
        else
        {
            DataManage.Ins.m_Type = PoolType.T3;
        }
    }
}
