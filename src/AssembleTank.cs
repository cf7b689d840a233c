/*
 * Activates a row of build-stage objects in step with a garage's build timer. OnEnable reads the
 * total time from StateValueParse and the garage's current time from TankManage. It turns (total −
 * current) / total into a count, and OnOpen activates that many objects. Update recomputes the
 * count each frame from the garage's live timer and calls OnOpen only when it changes.
 */
using UnityEngine;

public class AssembleTank : MonoBehaviour {
    public GameObject[] m_obj;
    public int m_curGarage;
    public uint m_curTick;
    public uint m_MaxTick;

    public bool m_isMax;

    // 当前炮的目录
    public int m_index;

    // 上次的进度
    public int m_Tin;

    protected TankManage m_TM;

    private void Start() { }

    // Use this for initialization
    private void OnEnable() {
        m_curTick = 0;
        m_TM = GameObject.FindGameObjectWithTag("TankManage").GetComponent<TankManage>();
        m_MaxTick = (uint) StateValueParse.GetCarToCreateTime(m_curGarage, m_index);
        m_curTick = m_TM.m_curVehicleTime[m_curGarage];
        var per = (m_MaxTick - (float) m_curTick) / m_MaxTick;
        // Example: total 100, current 40 and four objects give 0.6 × 5 = 3 here, while UpdateData
        // computes 0.6 × 4 = 2.
        m_Tin = (int) (per * (m_obj.Length + 1));
        OnOpen(m_Tin);
    }

    public void OnOpen(int index) {
        if (index > m_obj.Length) index = m_obj.Length;

        for (var i = 0; i < index; i++)
            if (!m_obj[i].activeSelf)
                m_obj[i].SetActive(true);
    }

    public int UpdateData() {
        m_curTick = (uint) m_TM.m_Garages[m_curGarage].m_curTime;
        var per = (m_MaxTick - (float) m_curTick) / m_MaxTick;
        return (int) (per * m_obj.Length);
    }

    private void OnDisable() {
        for (var i = 1; i < m_obj.Length; i++)
            m_obj[i].SetActive(false);
    }

    // Update is called once per frame
    private void Update() {
        if (m_Tin != UpdateData()) {
            m_Tin = UpdateData();
            OnOpen(m_Tin);
        }
    }
}
