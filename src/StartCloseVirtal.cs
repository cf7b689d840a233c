using UnityEngine;

public class StartCloseVirtal : MonoBehaviour
{

    public TankManage m_TM;
    public int m_GarageIndex;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the overlay hides itself as soon as its garage state turns true;
        // m_GarageIndex must be within that array.
        if (m_TM.m_curGarageState[m_GarageIndex])
        {
            this.gameObject.SetActive(false);
        }
    }
}
